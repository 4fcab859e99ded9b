// Stand-in for the vehicle-physics package's CarSound (the package is not available here): holds the
// sources and levels that are set; plays nothing.
using UnityEngine;

public class CarSound : MonoBehaviour
{
	public AudioSource EngineAudio;
	public AudioSource TransmissionAudio;
	public AudioSource SkidAudio;
	public AudioSource OffroadAudio;
	public AudioSource BodyDragAudio;
	public int engineIdleRPM;
	public int gearCount;
	public float engineAudioIdlePitch;
	public float engineAudioMaxPitch;
	public float transmissionMinPitch;
	public float transmissionMaxPitch;
	public float engineAudioIdleVolume;
	public float engineAudioMaxVolume;
	public float transmissionMinVolume;
	public float transmissionMaxVolume;
	public float engineExtraMaxVolume;
	public float skidMaxVolume;
	public float offroadMaxVolume;
	public float dragMaxVolume;
	public float impactMinVolume;
	public float impactMaxVolume;
	public float scratchMaxVolume;
	public float bumpMaxVolume;
}
