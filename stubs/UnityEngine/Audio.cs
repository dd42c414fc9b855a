// Stand-in for the Unity engine: audio clips and sources, which print what they play instead of sounding.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length = 1f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		bool playing;
		float endTime;

		// True from Play or PlayOneShot until the clip's length has passed (for ever for a looping Play) or Stop.
		public bool isPlaying
		{
			get { return playing && (endTime < 0f || Time.time < endTime); }
		}

		public void Play()
		{
			Print(clip);
			playing = clip != null;
			endTime = loop ? -1f : Time.time + (clip != null ? clip.length : 0f);
		}

		public void Stop()
		{
			playing = false;
		}

		public void PlayOneShot(AudioClip clip)
		{
			PlayOneShot(clip, 1f);
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			Print(clip);
			if (clip == null)
			{
				return;
			}
			if (!isPlaying)
			{
				playing = true;
				endTime = Time.time + clip.length;
			}
			else if (endTime >= 0f && Time.time + clip.length > endTime)
			{
				endTime = Time.time + clip.length;
			}
		}

		static void Print(AudioClip clip)
		{
			System.Console.WriteLine("[audio] play " + (clip != null ? clip.name : "(no clip)"));
		}
	}
}
