/*
 * Holds the round's score and combo tallies, which shooting code updates through PlusScore,
 * PlusBalls and CounterBalls. HUD reads score, x2, x3 and counterx3. Reaching 20 counted balls
 * ends the round by setting HUD.gameOver. TryAgain reloads scene 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Score : MonoBehaviour 
{
	public GameObject hud;
	public HUD hudscript;
	public int score;
	public int x2 = 0;
	public int x3 = 0;
	public int sumaBolasAdentro;
	public int counterBalls;
	public int counterx2;
	public int counterx3;
	public bool boolx2x3;
	public bool comboLost;
	public bool paraHud;
	public bool fireBall;

	void Start()
	{
			hudscript = hud.GetComponent<HUD>();
			score = 0;
	}

	void Update()
	{
			if(counterBalls >= 20) 
			{
					hudscript.gameOver = true;
			}
	}

	public void PlusScore(int i)
	{
			score = score + i;
	}
	
	public void PlusBalls(int j)
	{
			// Example with j = 1: the second basket awards x2 and freezes counterx2. The third
			// basket awards x3, sets fireBall and resets both counters. A lost combo clears
			// everything.
			if(comboLost == false)
			{
					if(boolx2x3 == false) counterx2 = counterx2 + j;
					
					counterx3 = counterx3 + j;
					
					if(counterx2 == 2)
					{
							Sumax2(1);
							counterx2 = 0;
							boolx2x3 = true;
					}
					
					if(counterx3 == 3)
					{
							Sumax3(1);
							counterx3 = 0;
							boolx2x3 = false;
							FireBall();
					}
			}

			else 
			{
					counterx2 = 0;
					counterx3 = 0;
					boolx2x3 = false;
			}
	}



	public void Sumax2(int a)
	{
			x2 = x2 + a;
	}
	
	public void Sumax3(int b)
	{
			x3 = x3 + b;
	}

	public void FireBall()
	{
			fireBall = true;
	}

	public void CounterBalls(int i)
	{
			counterBalls = counterBalls + i;
	}


	public void TryAgain()
	{
			Application.LoadLevel(0);
	}
}
