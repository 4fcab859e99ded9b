// Stand-in for Unity's particle types (ParticleEmitter, ParticleRenderer, ParticleSystem): the engine
// is not available here. They hold what is set and emit and draw nothing.
namespace UnityEngine
{
	public class ParticleEmitter : Component
	{
		public bool enabled { get; set; } = true;
		public bool emit { get; set; } = true;
		public float minSize { get; set; }
		public float maxSize { get; set; }
		public float minEnergy { get; set; }
		public float maxEnergy { get; set; }
		public float minEmission { get; set; }
		public float maxEmission { get; set; }
	}

	public class ParticleRenderer : Renderer { }

	public class ParticleSystem : Component
	{
		public float emissionRate { get; set; }
	}
}
