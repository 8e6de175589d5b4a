using UnityEngine;

/// <summary>
/// Every sound is an AudioSource on this object, looked up by its index in the order they are
/// attached.
/// </summary>
public class SoundsController : MonoBehaviour {

	private AudioSource[] sounds;
	/*
	0 BackgroundMusic
	1 Victory1
	2 Victory2
	3 JetPack1
	4 JetPack2
	5 Refill
	6 Hit
	7 Wee
	8 Death
	9 UhOh
	10 Splash
	11 TitleScreen
	*/

	// Use this for initialization
	void Start () {
		// GetComponents returns sources in the inspector order, which must match the index list
		// above.
		sounds = GetComponents<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	// Start music
	public void PlayBackgroundMusic()
	{
		sounds[0].Play();
	}

	// Stop music
    public void StopBackgroundMusic()
    {
		sounds[0].Stop();
    }    

	// For when Player1 wins
    public void PlayVictorySound1()
    {
		sounds[1].Play();
    }

	// In case if tou need to stop sound
    public void StopVictorySound1()
    {
		sounds[1].Stop();
    }   

	// For when Player2 wins
    public void PlayVictorySound2()
    {
		sounds[2].Play();
    }
    
	// In case if tou need to stop sound
    public void StopVictorySound2()
    {
		sounds[2].Stop();
    }

	// jetpack 1 is playing when player1 is flying
	public void PlayJetPackSound1()
	{
		// Looping sounds are only restarted when silent, so a new random pitch is picked once per
		// burst and not on every shot.
		if (sounds[3].isPlaying == false)
		{
		sounds[3].pitch = Random.Range(0.9f,1.2f);
		sounds[3].Play();
		}
	}

	// jetpack 2 is playing when player2 is flying
	public void PlayJetPackSound2()
	{
		if (sounds[4].isPlaying == false)
		{
		sounds[4].pitch = Random.Range(0.9f,1.2f);
		sounds[4].Play();
		}
	}

	public void StopJetPackSound1()
	{
		sounds[3].Stop();
	}
	public void StopJetPackSound2()
	{
		sounds[4].Stop();
	}

	// When in REFILL zone
	public void PlayRefillSound()
	{
		// With no isPlaying check, each call restarts the refill sound from the beginning.
		sounds[5].pitch = Random.Range(0.9f,1.2f);
		sounds[5].Play();
	}
	
	// In case if you want to stop it
	public void StopRefillSound()
	{
		sounds[5].Stop();
	}

	// Plays when bullets hit players and other bullets
	public void PlayHitSound()
	{
		sounds[6].pitch = Random.Range(0.7f,1.2f);
		sounds[6].Play();
	}

	//Play when magazine is empty and player gets pushed back
	public void PlayWeeSound()
	{
        sounds[7].pitch = Random.Range(0.7f,1.2f);
		sounds[7].Play();
	}

	// Death sound
	public void PlayDeathSound()
	{
		if (sounds[8].isPlaying == false)
		{
		sounds[8].pitch = Random.Range(0.9f,1.2f);
		sounds[8].Play();
		}
	}

	// play when magazine is empty
	public void PlayUhOhSound()
	{
		if (sounds[9].isPlaying == false)
		{
		sounds[9].pitch = Random.Range(0.9f,1.2f);
		sounds[9].Play();
		}
	}

	// play when player enters terrarium and water is inside
	public void PlaySplashSound()
	{
		if (sounds[10].isPlaying == false)
		{
		sounds[10].pitch = Random.Range(0.9f,1.2f);
		sounds[10].Play();
		}
	}
	
	// Start music on Titlescreen
	public void PlayTitleMusic()
	{
		sounds[11].Play();
	}

	// Stop music on Titlescreen and when game starts
	public void StopTitleMusic()
	{
		sounds[11].Stop();
	}
}
