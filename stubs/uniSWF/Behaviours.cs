// Stand-in for the uniSWF runtime: the MonoBehaviours holding a stage (pumpkin.display) - MovieClipOverlayCameraBehaviour and InteractiveMovieClipBehaviour; each Update advances the clips on its stage one frame, each LateUpdate follows the pointer over them.
using UnityEngine;

namespace pumpkin.display
{
	/// <summary>What both behaviours do: hold a stage and play it.</summary>
	public abstract class StageBehaviour : MonoBehaviour
	{
		private Stage ownStage = new Stage();

		public Stage stage
		{
			get { return ownStage; }
		}

		void Awake()
		{
			StageTools.register(this);
		}

		void Update()
		{
			stage.tick();
		}

		void LateUpdate()
		{
			stage.trackPointer();
		}
	}

	/// <summary>The stage drawn over the camera's view.</summary>
	public class MovieClipOverlayCameraBehaviour : StageBehaviour
	{
	}

	/// <summary>A stage drawn on a scene object, taking taps on its clips.</summary>
	public class InteractiveMovieClipBehaviour : StageBehaviour
	{
	}
}
