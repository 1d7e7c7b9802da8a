using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SurvivalMusicManager : MonoBehaviour {

    [HideInInspector]
    public AudioSource source_1; // Audiosource component for the source.
    public AudioClip[] tracks;   // Store the available music.

    private GameManager gm;      // Game manager prefab in scene.

    int trackCounter = 1;        // Keep count.

    int killcounter;             // Counter for the ammount we need to increase our music.
    public int Kills_To_Change_Track;  // What we want our random spawner to need before it moves it up a track.
    
    bool isPlaying;
    bool Alive = true;          // Is the player alive or dead.
    bool firstPlay = true;       // Skips the fade-in for the very first track.

    void Start() {
        GameObject gm_1 = GameObject.Find("GameManager");
        gm = gm_1.GetComponent<GameManager>();

        source_1 = GetComponent<AudioSource>();
        source_1.clip = tracks[1];
        source_1.Play();

        InvokeRepeating("PlayTrack", 2f, 2f);
    }

    ///<summary>This is what gets our co-routines from below
    ///and actully plays our music based upon the different 
    ///conditions that we have.
    ///</summary>
    public void PlayTrack() {
        // Polled every 2 seconds, and there must be an object tagged Player with a PlayerHP
        // component.
        Alive = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerHP>().alive;
        // isPlaying stops a second TrackCo from starting while one runs, and only VolumeDown
        // clears it, so a new track starts on the first poll after the fade ends.
        if (Alive && isPlaying == false) {
            StartCoroutine("TrackCo");
        }
    }

    public IEnumerator TrackCo() {
        // This is just incase there aren't any more songs to play, it will loop back around.
        if (trackCounter > tracks.Length - 1) {
            trackCounter = 1;
        }
        
        isPlaying = true;

        // This determines the track to play.
        source_1.clip = tracks[trackCounter];
        source_1.Play();

        // This starts off our calls to the other co-routines.
        StartCoroutine("VolumeUp");
        
        // How long we want to wait until the next co-routine is called.
        yield return new WaitForSeconds(150);

        // This co-routine has to be called before the Track iterator is done, so they are both modified 
        // at approximately the same time.
        StartCoroutine("VolumeDown");
        // The counter moves on once the 150 second wait ends, while the 1 second fade-out is still
        // running.
        trackCounter++;
    }

    // This is used to slowly raise the volume with timing so it doesn't just blare at us.
    ///<summary>This allows us to raise our music volume as each song begins,
    ///again so that it isn't just picked up too loudly and so that our clips 
    ///don't just cut off at a certain point at the edges and sound really bad.
    ///</summary>
    public IEnumerator VolumeUp() {
        // The first call leaves the volume where it is, because the opening track starts without a
        // fade.
        if (firstPlay) {
            firstPlay = false;
        } else {
            yield return new WaitForSeconds(0.25f);
            source_1.volume = 0.25f;
            yield return new WaitForSeconds(0.25f);
            source_1.volume = 0.5f;
            yield return new WaitForSeconds(0.25f);
            source_1.volume = 0.75f;
            yield return new WaitForSeconds(0.25f);
            source_1.volume = 1.0f;
        }
    }

    ///<summary>This allows us to lower the volume as each song ends,
    ///this is so that we don't just cut off at a certain point in a song
    ///and so that there is a nice fade-in-out.
    ///</summary>
    public IEnumerator VolumeDown() {
        source_1.volume = 1.0f;
        yield return new WaitForSeconds(0.25f);
        source_1.volume = 0.75f;
        yield return new WaitForSeconds(0.25f);
        source_1.volume = 0.5f;
        yield return new WaitForSeconds(0.25f);
        source_1.volume = 0.25f;
        yield return new WaitForSeconds(0.25f);
        source_1.volume = 0f;
        isPlaying = false;
    }
}
