// Replacement for the AudioController plug-in (Audio Toolkit). Nothing is heard: it keeps what
// plays (one music track, which survives scene loads, and the sounds started) and each category's
// volume (0 off, 100 on).
using System.Collections.Generic;

public static class AudioController
{
	public static string music;
	public static readonly List<string> played = new List<string>();
	public static readonly HashSet<string> playing = new HashSet<string>();
	public static readonly Dictionary<string, float> categoryVolumes = new Dictionary<string, float>();

	public static void Play(string audioID)
	{
		played.Add(audioID);
		playing.Add(audioID);
	}

	public static void Stop(string audioID) { playing.Remove(audioID); }

	/// <summary>Replaces the music track.</summary>
	public static void PlayMusic(string audioID) { music = audioID; }

	public static void StopMusic() { music = null; }

	public static bool IsPlaying(string audioID) { return music == audioID || playing.Contains(audioID); }

	public static void SetCategoryVolume(string category, float volume) { categoryVolumes[category] = volume; }
}
