/*
 * Every half second, offset slightly per instance, enables the listed behaviours and particle
 * parts when the main camera is within cullDistance and disables them otherwise.
 */
using UnityEngine;

[System.Serializable]
public class DistanceCullComponent : MonoBehaviour
{
	public int cullDistance;
	public Behaviour[] ComponentsToDistanceCull;
	public ParticleRenderer ParticleRendererToDistanceCull;
	public ParticleEmitter ParticleEmitterToDistanceCull;

	private float check_timer;
	private float check_noise;

	public DistanceCullComponent() {
		// Any negative value means the camera's far clip plane is used.
		cullDistance = -1;
	}

	public virtual void Start ()
	{
		// An offset of up to ±0.05 s spreads many instances' checks over different frames.
		check_noise = Random.Range(-0.05f, 0.05f);
	}
	
	public virtual void Update()
	{
		// check_timer starts at 0, so the first frame checks.
		if (Time.time > check_timer)
		{
			check_timer = Time.time + 0.5f + check_noise;

			bool inRange = true;

			int destanceToUse = cullDistance;
			
			if(cullDistance < 0)
				destanceToUse = (int)Camera.main.farClipPlane;

			if((Camera.main.transform.position - transform.position).magnitude > destanceToUse)
				inRange = false;
			

			foreach(Behaviour cmp in ComponentsToDistanceCull)
				if(cmp.enabled != inRange)
					cmp.enabled = inRange;

			if(null != ParticleRendererToDistanceCull)
				if(ParticleRendererToDistanceCull.enabled != inRange)
					ParticleRendererToDistanceCull.enabled = inRange;

			if(null != ParticleEmitterToDistanceCull)
				if(ParticleEmitterToDistanceCull.enabled != inRange)
					ParticleEmitterToDistanceCull.enabled = inRange;
		}
	}
}
