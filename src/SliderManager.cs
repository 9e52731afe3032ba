/*
 * Stores a slider's value, truncated to int, in a shared static setting and in PlayerPrefs; the
 * setting is picked by the GameObject's name prefix.
 */
using UnityEngine;
using UnityEngine.UI;

public class SliderManager : MonoBehaviour
{

	void Start()
	{

	}

	void Update()
	{

	}

	public void OnSliderChanged()
	{
		int value = (int)GetComponent<Slider>().value;

		// A name shorter than 15 characters makes Substring throw; a name matching neither prefix
		// only saves.
		if( this.name.Substring(0,15) == "Slider_voice_sp" )
		{
			GlobalVariables.TempoSheepCountRead = value;
			PlayerPrefs.SetInt( "TEMPO_SHEEP_COUNT", value );
		}
		else
		if( this.name.Substring(0,15) == "Slider_voice_on" )
		{
			GlobalVariables.SheepReadVoiceOnOff = ( value == 1 );
			PlayerPrefs.SetInt( "VOICE_ON_OFF", value );
		}
		PlayerPrefs.Save();

	}
}
