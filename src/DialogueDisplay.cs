/*
 * Types the lines of the English or Spanish text array into a UI Text one character at a time,
 * choosing the array from the saved Language preference. ShowText writes one line, waits 3.5
 * seconds, then restarts itself for the next line. After the last line it sets dialogueOver, which
 * cutscene scripts poll. Each line shown also marks the next Events slot.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DialogueDisplay : MonoBehaviour {

	public Text WordsInContainer;
	public float Seconds_Between_letter;
	public GameObject DialogueEndGraphic;
	bool WaitingForEnter;
	public bool NeedInput;

	string [] wordsarray;
	int counter;

	int language;

	public string[] EnglishText;
	public string[] SpanishText;

	public bool dialogueOver;
	public GameObject WordsContainer;

	public bool HasEvents;
	public bool[] Events;
	int EventCounter;

	public bool DisplayDialogueOnEnable = true;

	string words = "Oh children of god, humankind is in grave danger... I have seen the future";
	string words2 = "The calamities have awakened, the orc raid is coming to this lands";
	string words3 = "With the kingdoms in disarray, they will fall and humans will be exterminated";

    // Use this for initialization
    void Start ()
    {
		language = PlayerPrefs.GetInt ("Language");

		// Sized to the longer of the two arrays so that every line shown can mark its own slot.
		Events = new bool[Mathf.Max(EnglishText.Length, SpanishText.Length)];

		for (int i = 0; i < EnglishText.Length; i++)
			Events[i] = false;

		if (DisplayDialogueOnEnable)
			PickLanguage ();
			
    }

	public void DisplayText(string [] words){
		StartCoroutine ("ShowText", words);
	}

	public void PickLanguage(){
		// Language 0 is English and 1 is Spanish; any other value shows nothing, and dialogueOver
		// stays false.
		switch (language) {
		case 0:
			DisplayText (EnglishText);
			break;
		case 1:
			DisplayText (SpanishText);
			break;
		default:
			break;
		}
	}

    public IEnumerator ShowText(string [] words)
    {
		// EventCounter advances once per line, so three lines set Events[0], Events[1] and
		// Events[2].
		Events [EventCounter] = true;
		EventCounter++;

        WordsInContainer.text = string.Empty;
        char[] characters = words[counter].ToCharArray();

		foreach (char character in characters) {
			yield return new WaitForSeconds (Seconds_Between_letter);
			WordsInContainer.text = WordsInContainer.text + character;
		}

		yield return new WaitForSeconds(3.5f);

		if (counter < (words.Length-1)) {
			counter = counter + 1;
			StartCoroutine ("ShowText", words);
		} else {
			dialogueOver = true;
			// When the dialogue was started by a caller rather than on Start, the container hides
			// 5 seconds after the last line.
			if(!DisplayDialogueOnEnable)
			{
				  yield return new WaitForSeconds(5.0f);
				  WordsContainer.SetActive (false);
			}

			
		}

	}

    void Update ()
    {
	}
}
