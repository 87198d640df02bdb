// Stand-in for the DarkTonic MasterAudio audio plug-in: keeps the real state (sounds played, muted buses, playlist volume) since there is no sound device here.
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
	public class MasterAudio : MonoBehaviour
	{
		public static readonly List<string> SoundsPlayed = new List<string>();
		public static readonly HashSet<string> MutedBuses = new HashSet<string>();
		public static bool PlaylistsMuted;
		public static string CurrentPlaylistName;

		public static void PlaySound(string sType)
		{
			// Only records the name; the plug-in would play the sound.
			SoundsPlayed.Add(sType);
		}

		public static void PlaySoundAndForget(string sType, float volumePercentage = 1f, float? pitch = null)
		{
			// Volume and pitch are ignored, and the name is only recorded.
			SoundsPlayed.Add(sType);
		}

		public static void MuteBus(string busName)
		{
			MutedBuses.Add(busName);
		}

		public static void UnmuteBus(string busName)
		{
			MutedBuses.Remove(busName);
		}

		public static void MuteAllPlaylists()
		{
			PlaylistsMuted = true;
		}

		public static void UnmuteAllPlaylists()
		{
			PlaylistsMuted = false;
		}

		public static void FadeAllPlaylistsToVolume(float targetVolume, float fadeTime)
		{
			foreach (PlaylistController c in new List<PlaylistController>(PlaylistController.Instances))
			{
				if (c != null)
					c.FadeToVolume(targetVolume, fadeTime);
			}
		}

		public static void FadePlaylistToVolume(float targetVolume, float fadeTime)
		{
			PlaylistController c = PlaylistController.First();
			if (c != null)
				c.FadeToVolume(targetVolume, fadeTime);
		}

		public static void ChangePlaylistByName(string playlistName, bool playFirstClip = true)
		{
			// Only stores the name: playFirstClip is ignored and no clip starts.
			CurrentPlaylistName = playlistName;
		}

		public static void ResetStandIn()
		{
			SoundsPlayed.Clear();
			MutedBuses.Clear();
			PlaylistsMuted = false;
			CurrentPlaylistName = null;
			PlaylistController.Instances.Clear();
		}
	}

	public class PlaylistController : MonoBehaviour
	{
		public static readonly List<PlaylistController> Instances = new List<PlaylistController>();

		public float PlaylistVolume = 1f;

		float fadeFrom;
		float fadeTo;
		float fadeTime;
		float fadeTimer;
		bool fading;

		void Awake()
		{
			Instances.Add(this);
		}

		void OnDestroy()
		{
			Instances.Remove(this);
		}

		// The first registered controller that is still alive, or null.
		public static PlaylistController First()
		{
			foreach (PlaylistController c in Instances)
			{
				if (c != null)
					return c;
			}
			return null;
		}

		public void FadeToVolume(float targetVolume, float fadeTime)
		{
			if (fadeTime <= 0f)
			{
				PlaylistVolume = targetVolume;
				fading = false;
				return;
			}
			fadeFrom = PlaylistVolume;
			fadeTo = targetVolume;
			this.fadeTime = fadeTime;
			fadeTimer = 0f;
			fading = true;
		}

		void Update()
		{
			if (!fading)
				return;
			fadeTimer += Time.deltaTime;
			PlaylistVolume = Mathf.Lerp(fadeFrom, fadeTo, fadeTimer / fadeTime);
			if (fadeTimer >= fadeTime)
			{
				PlaylistVolume = fadeTo;
				fading = false;
			}
		}
	}
}
