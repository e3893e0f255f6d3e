/*
 * Lowers, regenerates and hides enemy health bars, which are UISlider values, and destroys
 * enemies. Damage depends on the enemy's tag and on the attacker: the player, or support child 1
 * or 2. For the first two tags, each hit removes attack divided by that tag's health. For the
 * third tag, the enemy's name sets a fixed amount.
 */
using UnityEngine;

public class HealthManager : MonoBehaviour {

	private UISlider enemyHealthBar;
	private float barXScale;
	private float playerBaseAttack;
	private float supportBaseAttack;
	private float type1AnimalHealth;
	private float type2AnimalHealth;
	private float ratHealthDecrease;
	private float hareHealthDecrease;

	void Start () {
		playerBaseAttack = 8;
		supportBaseAttack = 3;
		type1AnimalHealth = 150;
		type2AnimalHealth = 100;
		ratHealthDecrease = 0.99f;
		hareHealthDecrease = 0.5f;
	}

	public void reduceHealth(GameObject enemy, int attackFrom, int supportChildID)
	{
		// A bar at or below 0.02 takes no further damage, so a hit never pushes it from there.
		if((enemy.GetComponentInChildren<UISlider>() != null) && (enemy.GetComponentInChildren<UISlider>().sliderValue>0.02f))
		{
			enemyHealthBar = enemy.GetComponentInChildren<UISlider>();
			if(enemy.tag == "Type1Animal")
			{
				if(attackFrom == 0)
				{
					// With AttackBarCounter 2 and exp level 0, the player's attack is 8 + 2 + 0 =
					// 10, so a hit removes 10/150 ≈ 0.067 of the bar.
					barXScale = 1f/(type1AnimalHealth/( (playerBaseAttack + UserPrefs.AttackBarCounter*1f + PreviewLabs.PlayerPrefs.GetInt("currentExpLevel"))));
				}
				else if (supportChildID == 1)
				{
					barXScale = 1f / (type1AnimalHealth / (supportBaseAttack + UserPrefs.Family1Counter));
							}
				else if (supportChildID == 2)
				{
					barXScale = 1f / (type1AnimalHealth / (supportBaseAttack + UserPrefs.Family2Counter));
				}
			}
			else if(enemy.tag == "Type2Animal")
			{
				if(attackFrom == 0)
				{
					barXScale = 1f/(type2AnimalHealth/( (playerBaseAttack + UserPrefs.AttackBarCounter*1f + PreviewLabs.PlayerPrefs.GetInt("currentExpLevel"))));
				}
				else if (supportChildID == 1)
				{
					barXScale = 1f/(type2AnimalHealth/( (supportBaseAttack + UserPrefs.Family1Counter)));
				}
				else if (supportChildID == 2)
				{
					barXScale = 1f/(type2AnimalHealth/( (supportBaseAttack + UserPrefs.Family2Counter )));
				}
			}
			else if(enemy.tag == "Type3Animal")
			{
				if(attackFrom == 0)
				{
					if(enemy.name.Contains("Rat"))
					{
						// One player hit removes 0.99 of a rat's bar, which all but empties it,
						// and half of a hare's bar. Support hits remove half these amounts.
						barXScale = ratHealthDecrease;
					}
					else if(enemy.name.Contains("Hare"))
					{
						barXScale = hareHealthDecrease;
					}
				}
				else
				{
					if(enemy.name.Contains("Rat"))
					{
						barXScale = ratHealthDecrease/2f;
					}
					else if(enemy.name.Contains("Hare"))
					{
						barXScale = hareHealthDecrease/2f;
					}
				}
			}
			enemyHealthBar.sliderValue = enemyHealthBar.sliderValue - barXScale;
		}
	}

	public void regenerateHealth(GameObject enemy, int regenerateMode)
	{
		enemyHealthBar = enemy.GetComponentInChildren<UISlider>();
		if(regenerateMode == 0)
		{
			// Scaling by Time.deltaTime makes the rate per second when called every frame: 0.05
			// per second in mode 0 and 0.005 in mode 1. Other modes change nothing.
			enemyHealthBar.sliderValue += Time.deltaTime*0.05f;
		}
		else if(regenerateMode == 1)
		{
			enemyHealthBar.sliderValue += Time.deltaTime*0.005f;
		}
	}

	public void killenemy(GameObject enemy)
	{
		// Unity destroys the object at the end of the current frame, not at once.
		Destroy(enemy);
	}

	public void hideHealthBar(Transform enemy)
	{
		GameObject healthBarobject = null;
		// If several children match, the last one found is hidden. At least one child named
		// HealthBar with a UIPanel must exist.
		foreach(Transform child in enemy)
		{
			if(child.name.Contains("HealthBar"))
			{
				healthBarobject = child.gameObject;
			}
		}
		healthBarobject.GetComponent<UIPanel>().alpha = 0;
	}
}
