using UnityEngine;

public class CampaignIntroManager : MonoBehaviour {

	public Animator SpiritAnim;
	public Animator CameraAnim;
	public Animator BlackPanel;
	public GameObject TextContainer;
	[HideInInspector]
	public DialogueDisplay d;

	// Use this for initialization
	void Start () 
	{
		// The spirit animation starts disabled; AnimationMediator.StartSpiritSequence enables it.
		SpiritAnim.enabled = false;
		d = TextContainer.GetComponent<DialogueDisplay> ();
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
