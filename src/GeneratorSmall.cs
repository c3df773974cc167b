/*
 * Tracks whether a generator is on and whether its fuse is plugged, stored as 1 or 0 ints so
 * PlayerPrefs can save them. The UI button toggles the state through btnGeneratorOnOff. Switching
 * plays sounds, swaps the diode material and sends fcExucuteFunctions to the OnGeneratorOn or
 * OnGeneratorOff transform. Save and load key the values by level name, local position and a save
 * point name, and loading reapplies the state through applyStartValue.
 */
using UnityEngine;
 
public class GeneratorSmall : MonoBehaviour {
	
	
	public int generatorON;
	 public bool isFusePluggedOnStart;
	public int isFusePlugged;
	public Transform fuseOnPlace;
	
	
	
	public Transform OnGeneratorOn;
	public Transform OnGeneratorOff;
	
	public PlayAudio soundsStart;
	public PlayAudio soundsLoop;
	public PlayAudio soundsEnd;
	
	public GameObject btnCanvasOnOff;
	public Renderer diodeRenderer;
	public Material matOn;
	public Material matOff;
	
	
	private string idX = string.Empty;
	private string idY = string.Empty;
	
	void Awake()
	{
		// The local x and y, as strings, become part of each save key, so two generators at the
		// same local position in one level share saved values.
		idX = transform.localPosition.x.ToString();
		idY = transform.localPosition.y.ToString();
	}
	
	
	private void applyStartValue()
	{
		// Only the on state is replayed here; a loaded 0 plays no off sounds and sends no off
		// message.
		if(generatorON == 1)
		{
			callEventsOn();
		}
		// This runs after load has read the saved values, so it sets the fuse to plugged whatever
		// was saved.
		if(isFusePluggedOnStart)
		{
			isFusePlugged = 1;
			fuseOnPlace.SendMessage("fcAttachObjectOnPlace",SendMessageOptions.DontRequireReceiver);
		}
		if(isFusePlugged == 0)
		{
			btnCanvasOnOff.SetActive(false);
		}else if(isFusePlugged == 1)
		{
			btnCanvasOnOff.SetActive(true);
		}
	}
	
	 public void btnGeneratorOnOff()
	{
	
		// Turning on needs a plugged fuse; turning off does not.
		if( generatorON == 0 && isFusePlugged == 1)
		{	
			setGeneratorOn();
		}
		else if(generatorON == 1)
		{	
			setGeneratorOff();
		}
	}
	
	
	public void setGeneratorOn()
	{	
		generatorON = 1;
		callEventsOn();
	}
	
	public void setGeneratorOff()
	{	
		print("vypni generator "+gameObject.name);
		generatorON = 0;
		soundsEnd.enableAudio();
		soundsLoop.disableAudio();
		diodeRenderer.material = matOff;
		removeEnergy();
	}
	
	void callEventsOn()
	{
		soundsStart.enableAudio();
		soundsLoop.enableAudio();
		diodeRenderer.material = matOn;
		addEnergy();
	}
	
	void addEnergy()
	{
		if(OnGeneratorOn)OnGeneratorOn.SendMessage("fcExucuteFunctions",SendMessageOptions.DontRequireReceiver);
	}
	
	void removeEnergy()
	{
		if(OnGeneratorOff)OnGeneratorOff.SendMessage("fcExucuteFunctions",SendMessageOptions.DontRequireReceiver);
	}
	
	
	
	public void setFusePlugged()
	{	
	isFusePlugged = 1;
	btnCanvasOnOff.SetActive(true);
	}
	
	
	
	//----------------------------
	//  PREPISANE METODY NA SAVE GAME
	//--------------------------------------
	
	//funkcia na save ulozi ON/OF prepinacu,
	public void fcSaveGame(string _point )
	{
		PlayerPrefs.SetInt( Application.loadedLevelName + idX + idY + _point +"gene" , generatorON);
		PlayerPrefs.SetInt( Application.loadedLevelName + idX + idY + _point +"fuse" , isFusePlugged);
	}
	
	
	//load nacita ON/OF a sufituje to na prepinac
	public void fcLoadGame(string _point )
	{	
		// When a key has never been saved, the current field value is kept as the default.
		generatorON = PlayerPrefs.GetInt( Application.loadedLevelName + idX + idY + _point +"gene" , generatorON);
		isFusePlugged = PlayerPrefs.GetInt( Application.loadedLevelName + idX + idY + _point +"fuse" , isFusePlugged);
		
		applyStartValue();
		print("generator "+gameObject.name + "   "+ generatorON);
	}
	
	void OnDrawGizmos()
	{
		if(OnGeneratorOn)
		{
			Gizmos.color = Color.green;
			Gizmos.DrawLine(transform.position,OnGeneratorOn.transform.position);
		}
		if(OnGeneratorOff)
		{
			Gizmos.color = Color.red;
			Gizmos.DrawLine(transform.position,OnGeneratorOff.transform.position);
		}
	}
}
