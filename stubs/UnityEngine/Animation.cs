// Stand-in for Unity's animation types (Animation, AnimationClip, Animator): the engine is not available
// here. Nothing is animated; the clip holds what is set. Animation events are sent by the start.
namespace UnityEngine
{
	public class AnimationClip : Object { }

	public class Animation : Behaviour
	{
		public AnimationClip clip { get; set; }

		public bool Play(string animation) { return true; }
		public void CrossFade(string animation, float fadeLength) { }
	}

	public class Animator : Behaviour
	{
		public void Play(string stateName) { }
		public void SetTrigger(string name) { }
	}
}
