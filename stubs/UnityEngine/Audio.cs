// Stand-in for Unity: sounds are not heard here; each sound that plays is printed for the host.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		// The placeholder art is blank, so its length is nothing.
		public float length { get { return 0; } }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class AudioSource : Behaviour
	{
		static readonly List<AudioSource> playing = new List<AudioSource>();
		public AudioClip clip;
		public float volume = 1;
		public float pitch = 1;
		public bool loop;
		public float time;
		bool is_playing, heard;

		public bool isPlaying { get { return is_playing && !Is_Gone(); } }

		public void Play()
		{
			if (clip == null) return;
			is_playing = true;
			heard = false;
			time = 0;
			if (!playing.Contains(this)) playing.Add(this);
		}

		public void PlayOneShot(AudioClip one_shot, float volume_scale)
		{
			if (one_shot != null) Host.Print(string.Format("sound {0} (volume {1:0.##})", one_shot.name, volume_scale * volume * AudioListener.volume));
		}

		internal override void On_Enable() { Play(); }

		// Prints each sound started in the frame with its volume and pitch. A clip ends when its length has played; a looping one goes on while its source is active and enabled.
		internal static void Advance(float dt)
		{
			foreach (AudioSource source in playing.ToArray())
			{
				if (source.Is_Gone()) { playing.Remove(source); continue; }
				if (source.loop && (!source.enabled || !source.gameObject.activeInHierarchy)) { source.is_playing = false; playing.Remove(source); continue; }
				if (!source.heard) Host.Print(string.Format("sound {0} (volume {1:0.##}, pitch {2:0.##})", source.clip.name, source.volume * AudioListener.volume, source.pitch));
				source.heard = true;
				source.time += dt;
				if (!source.loop && source.time >= source.clip.length) { source.is_playing = false; playing.Remove(source); }
			}
		}
	}
}
