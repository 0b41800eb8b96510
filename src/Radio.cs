/*
 * Plays game sounds, giving each category its own AudioSource so a scream, a splat, a female
 * scream and a bonus can overlap. A new sound in the same category cuts off the previous one. Each
 * call picks a random clip from that category's list, which must not be empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class Radio : MonoBehaviour {
    public List<AudioClip> m_Screams;
    private AudioSource m_ScreamsPlayer;

    public List<AudioClip> m_Splats;
    private AudioSource m_SplatPlayer;

    public List<AudioClip> m_Female;
    private AudioSource m_FemalePlayer;

	public List<AudioClip> m_Bonus;
	private AudioSource m_BonusPlayer;

	// Use this for initialization
	void Start () {
        // Sources are created in Start, so the play methods work only after it has run.
        m_ScreamsPlayer = this.gameObject.AddComponent<AudioSource>();
        m_SplatPlayer = this.gameObject.AddComponent<AudioSource>();
        m_FemalePlayer = this.gameObject.AddComponent<AudioSource>();
		m_BonusPlayer = this.gameObject.AddComponent<AudioSource>();

    }

    // Update is called once per frame
    void Update () {
	
	}


    public void MaleScream()
    {
        m_ScreamsPlayer.clip = m_Screams[Random.Range(0, m_Screams.Count)];
        m_ScreamsPlayer.Play();
    }

    public void FemaleScream()
    {
        m_FemalePlayer.clip = m_Female[Random.Range(0, m_Female.Count)];
        m_FemalePlayer.Play();
    }

    public void Splat()
    {
        m_SplatPlayer.clip = m_Splats[Random.Range(0, m_Splats.Count)];
        m_SplatPlayer.Play();
    }

	public void Bonus()
	{
		m_BonusPlayer.clip = m_Bonus[Random.Range(0, m_Bonus.Count)];
		m_BonusPlayer.Play();
	}
}
