using UnityEngine;

/// <summary>
/// Takes damage off its health and is destroyed at no health left.
/// </summary>
public class Killable : MonoBehaviour {
	public int health = 100;

	public void Damage(int damage)
	{
		health -= damage;

		if(health <= 0)
			Destroy(gameObject);
	}
}
