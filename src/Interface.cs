/*
 * Runs the on-screen flow: a title screen, an in-game HUD, a death summary and scrolling credits,
 * chosen by the int m_MenuState that other scripts set through SetMenuState. Enter acts on the
 * current state, the elapsed timer runs except while dead, and OnGUI draws the matching screen.
 * Enter on the title arms an intro timer that loads level 1 two seconds later; in every other
 * state Enter loads level 0.
 */
using UnityEngine;

public class Interface : MonoBehaviour
{
	public enum States
	{
		BEGIN,
		INGAME,
		DEAD,
		CREDITS
	};
	
	bool m_ShowInterface = true;
	public Texture m_Logo;
	public GUIStyle m_Style;
	public GUIStyle m_CenteredStyle;
	public GUIStyle m_BriefingStyle;
	
	
	/// <summary>
	/// Holds States values cast to int; for example, Hero passes DEAD.
	/// </summary>
	public int m_MenuState;
	public string m_MissionBriefing;
	
	float m_Timer;
	float m_FlickerTimer;
	float m_ScrollingTimer;
	float m_IntroTimer;
	
	int m_MaxAssignments;
	int m_AssignmentsTaken;
	
	public void Show()
	{
		m_ShowInterface = true;
	}
	public void Hide()
	{
		m_ShowInterface = false;
	}
	
	public void SetMenuState(int state)
	{
		m_MenuState = state;
	}
	// Use this for initialization
	void Start ()
	{
		m_Timer = 0.0f;
		m_IntroTimer = 0.0f;
		m_FlickerTimer = 0;
		m_ScrollingTimer = 0.0f;
		// Counted once here, so the total stays fixed for this level.
		m_MaxAssignments = GameObject.FindGameObjectsWithTag("Assignment").Length;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(Input.GetButtonUp("Enter"))
		{
			switch(m_MenuState)
			{
			case (int)States.BEGIN:
				HandleMenuBegin();
				break;
			case (int)States.INGAME:
				HandleMenuInGame();
				break;
			case (int)States.DEAD:
				HandleMenuDead();
				break;
			case (int)States.CREDITS:
				HandleMenuCredits();
				break;
			}
		}
		
		if(m_MenuState != (int)States.DEAD)
		{
			m_Timer += Time.deltaTime;	
		}
		
		// Scrolling continues while the first credit line sits at or below half the height minus
		// 180. On a 600 px screen it stops at y 120, after 4.8 s.
		float credits = Screen.height - m_ScrollingTimer*100f + 180f;
		if(m_MenuState == (int)States.CREDITS && credits >= Screen.height/2)
		{
			m_ScrollingTimer += Time.deltaTime;
		}
		
		m_FlickerTimer += Time.deltaTime;
		if(m_FlickerTimer > 1f)
		{
			m_FlickerTimer = 0;	
		}

		// Stays zero until HandleMenuBegin sets it to 0.01, which starts the count.
		if(m_IntroTimer > 0)
		{
			m_IntroTimer += Time.deltaTime;
		}

		// After two seconds the state becomes INGAME, the timer resets and level 1 loads.
		if(m_IntroTimer >= 2){
			m_MenuState = (int)States.INGAME;
			m_Timer = 0;
			Application.LoadLevel(1);
		}
	}
	
	void OnGUI()
	{
		if(m_ShowInterface)
		{
			switch(m_MenuState)
			{
			case (int)States.BEGIN:
				DrawMenuBegin();
				break;
			case (int)States.INGAME:
				DrawMenuInGame();
				break;
			case (int)States.DEAD:
				DrawMenuDead();
				break;
			case (int)States.CREDITS:
				DrawMenuCredits();
				break;
			}
		}
	}
	
	void DrawMenuBegin()
	{
		// The logo is 548 by 248, so subtracting half of each size centres it.
		int logoHalfSZx = Screen.width/2 - 274;
		int logoHalfSZy = Screen.height/2 - 124;
		GUI.DrawTexture(new Rect (logoHalfSZx,logoHalfSZy,548,248), m_Logo);
		
		// The flicker timer wraps every second, so the prompt shows during the first half of each
		// second.
		if(m_FlickerTimer < 0.5f){
			GUI.Label (new Rect(Screen.width/2, Screen.height - Screen.height/8, 100, 50), "INSERT COIN", m_CenteredStyle);
		}
	}

	void DrawMenuInGame()
    {
		GUI.Label(new Rect(10, 20, 200, 20), m_Timer.ToString("#0.0"), m_Style);

		// With 3 in total and 1 delivered this prints "Deliver 2 more assignments!". The briefing
		// shows until the first delivery, and the exit message once none remain.
		int missingAssignments = m_MaxAssignments - m_AssignmentsTaken;

		string to_print = "Deliver " + missingAssignments + " more assignment";
		if(missingAssignments > 1)
		{
			to_print += "s!";
		}
		else
		{
			to_print += "!";
		}

		if (m_AssignmentsTaken == 0) 
		{
			GUI.Label(new Rect(Screen.width/2, 0, 100, 40), m_MissionBriefing, m_BriefingStyle);
		}
		else if (missingAssignments > 0)
		{
			GUI.Label(new Rect(Screen.width/2, 0, 100, 40), to_print, m_BriefingStyle);
		}
		else
		{
			GUI.Label(new Rect(Screen.width/2, 0, 100, 40), "Alright, end of the warmup. Make it to the exit!", m_BriefingStyle);
		}
	}

	void DrawMenuDead()
	{
		string time = "You survived TELRINIA for "+m_Timer.ToString("#0.0")+" seconds!";
	
		GUI.Label (new Rect(Screen.width/2, Screen.height - Screen.height/7, 100, 50), "Congratiulations!", m_CenteredStyle);
		
		GUI.Label(new Rect(Screen.width/2, Screen.height- Screen.height/7 + 40, 100, 50), time, m_CenteredStyle);
	}
	
	void DrawMenuCredits()
	{
		float credits = Screen.height - m_ScrollingTimer * 100;
		
		GUI.Label(new Rect(Screen.width/2, credits, 100, 50), "Thanks for playing!", m_CenteredStyle);
		GUI.Label(new Rect(Screen.width/2, credits + 100, 100, 50), "Alex Marlow", m_CenteredStyle);
		GUI.Label(new Rect(Screen.width/2, credits + 140, 100, 50), "Sam Teller", m_CenteredStyle);
		GUI.Label(new Rect(Screen.width/2, credits + 180, 100, 50), "Robin Ashford", m_CenteredStyle);
		GUI.Label(new Rect(Screen.width/2, credits + 220, 100, 50), "Casey Norwin", m_CenteredStyle);
		GUI.Label(new Rect(Screen.width/2, credits + 260, 100, 50), "Jordan Pell", m_CenteredStyle);
		GUI.Label(new Rect(Screen.width/2, credits + 360, 100, 50), "Still crazy enough to study TELRINIA?", m_CenteredStyle);
	}
	
	
	void HandleMenuBegin()
	{
		// Maxes out the stress of one tagged unit as the intro starts.
		GameObject.FindGameObjectWithTag("Unit").GetComponent<Unit>().m_StressMeter = 100;
		m_IntroTimer = 0.01f;
	}
	
	void HandleMenuInGame()
	{
		Application.LoadLevel(0);
	}
	
	void HandleMenuDead()
	{
		Application.LoadLevel(0);
	}
	
	void HandleMenuCredits()
	{
		Application.LoadLevel(0);
	}

	public void DeliverAssignment()
	{
		m_AssignmentsTaken++;
	}

}
