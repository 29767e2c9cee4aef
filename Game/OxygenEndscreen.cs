/*
 * Shows an end-of-game summary on a text mesh: time left, the player's status, and counts of
 * tagged, alive and dead beacons. The counts are taken on the first frame with a display. Every
 * beacon is then deactivated, so later frames show the same numbers.
 */
using UnityEngine;

public class OxygenEndscreen : MonoBehaviour {
	public TextMesh txtDisplay;
	public Timer timer = null;
	int totalCount;
	int tagCount = 0;
	int deadCount = 0;
	int liveCount = 0;
	bool tallySwitch = false;

	void Start () 
	{
	}
	
	void Update () 
	{
		if(txtDisplay != null)
		{
			TallyScore();
			string playerStatus = "Alive";
			// The player counts as dead once the timer's active object is gone, so timer must be
			// assigned whenever txtDisplay is.
			if(timer.activeObj == null)
				playerStatus = "Dead";

			txtDisplay.text = "END OF GAME RESULTS \n\n";
			txtDisplay.text += "Time Remaining: " + timer.timer + "\n";
			txtDisplay.text += "Initial Survivors: " + totalCount + "\n";
			txtDisplay.text += "Your Status: " + playerStatus + "\n";
			txtDisplay.text += "Tagged: " + tagCount + "\n";
			txtDisplay.text += "Alive: " + liveCount + "\n";
			txtDisplay.text += "Dead: " + deadCount + "\n";
		}
	}

	void TallyScore()
	{
		// tallySwitch keeps the tally to a single run; a second run would add to the counts and,
		// after the deactivation below, would count every beacon as dead.
		if(!tallySwitch)
		{
			SignalBeacon[] playerList = FindObjectsOfType(typeof(SignalBeacon)) as SignalBeacon[];

			totalCount = playerList.Length;

			foreach(SignalBeacon ob in playerList)
			{
				if(ob.TagStatus())
				{
					tagCount++;
				}

				if(ob.active)
				{
					liveCount++;
				}
				else
				{
					deadCount++;
				}

				// Turning each beacon off after counting freezes the result.
				ob.active = false;
			}

			tallySwitch = true;
		}
	}
}
