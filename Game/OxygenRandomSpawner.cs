/*
 * Populates the area once at start by scattering a random number of oxygen tanks and people around
 * the spawner. Each person then gets a random age, sex, name and position, and inmates also get a
 * crime, all drawn from the configured lists.
 */
using UnityEngine;

public class OxygenRandomSpawner : MonoBehaviour {

	public float xSpread;
	public float ySpread;
	public GameObject tankPrefab;
	public GameObject personPrefab;
	public int minTankCount;
	public int maxTankCount;
	public int minPersonCount;
	public int maxPersonCount;
	
	public int minAge;
	public int maxAge;
	public string[] firstnamesMale;
	public string[] firstnamesFemale;
	public string[] lastnames;
	public string[] positions;
	public string[] crimes;

	// Use this for initialization
	void Start () {
		RandomSpawn();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void RandomSpawn(){
		// Integer Random.Range excludes the maximum, so a minimum of 2 and a maximum of 5 yields
		// 2, 3 or 4 tanks; the same holds for people and ages.
		int tankCount = Random.Range(minTankCount,maxTankCount);
		int personCount = Random.Range(minPersonCount,maxPersonCount);
		
		int tankSpawn;
		Vector3 spawnPos;
		
		if(tankPrefab!=null){
		for(tankSpawn=0;tankSpawn<tankCount;tankSpawn++){
			// Offsets fall within an xSpread by ySpread rectangle centred on the spawner in the
			// X-Z plane, and the spawner's height is kept.
			spawnPos = transform.position + new Vector3(Random.Range(-xSpread/2f, xSpread/2f), 0f, Random.Range(-ySpread/2f, ySpread/2f));
			Instantiate(tankPrefab, spawnPos, transform.rotation);
			}
		}
		
		int personSpawn;
		GameObject personObj;
		OxygenCharacter personOxygenChar;
		if(personPrefab!=null){
            for (personSpawn = 0; personSpawn < personCount; personSpawn++)
            {
                spawnPos = transform.position + new Vector3(Random.Range(-xSpread / 2f, xSpread / 2f), 0f, Random.Range(-ySpread / 2f, ySpread / 2f));
                personObj = Instantiate(personPrefab, spawnPos, transform.rotation) as GameObject;
                personOxygenChar = personObj.GetComponent<OxygenCharacter>();
                // The format #00 pads to two digits, so an age of 7 becomes 07.
                personOxygenChar.age = Random.Range(minAge, maxAge).ToString("#00");
                // Name and sex are set only when all three name lists have entries; otherwise the
                // prefab's values stay.
                if (firstnamesFemale.Length > 0 && firstnamesMale.Length > 0 && lastnames.Length > 0)
                {
                    string firstname;
                    string lastname;

                    // Range(0,10) gives 0 to 9, and only 6 to 9 pick male, so four draws in ten
                    // are male.
                    if (Random.Range(0, 10) > 5)
                    {
                        firstname = firstnamesMale[Random.Range(0, firstnamesMale.Length)];
                        personOxygenChar.sex = "M";
                    }
                    else
                    {
                        firstname = firstnamesFemale[Random.Range(0, firstnamesFemale.Length)];
                        personOxygenChar.sex = "F";
                    }

                    lastname = lastnames[Random.Range(0, lastnames.Length)];


                    personOxygenChar.name = firstname + " " + lastname;
                }

                if (positions.Length > 0)
                {
                    personOxygenChar.position = positions[Random.Range(0, positions.Length)];
                }


                // The match is case-insensitive, so any position containing Inmate gets a crime.
                // Every other person's crime is cleared, which makes the probe display skip that
                // line.
                if (crimes.Length > 0 && personOxygenChar.position.ToLower().Contains("inmate"))
                {
                    personOxygenChar.crime = crimes[Random.Range(0, crimes.Length)];
                }else{
                    personOxygenChar.crime=string.Empty;
                }
            }
		}
		
		}
		
}
