// Replacement for 2D Toolkit's animated sprite, with placeholder art: a clip is a list of frame
// sprite names (clipNames[i] plays clipFrames[i], looping at fps); a clip it has no frames for is one
// frame named like the clip. A clone keeps playing the clip its original was playing.
using System;
using UnityEngine;

public class tk2dAnimatedSprite : tk2dSprite
{
	public string[] clipNames = new string[0];
	public string[][] clipFrames = new string[0][];
	public float fps = 10f;
	public string clipName;
	public bool isPlaying;
	float clipTime;

	public void Play(string name)
	{
		clipName = name;
		clipTime = 0f;
		isPlaying = true;
		ShowFrame();
	}

	public void PlayFromFrame(int frame)
	{
		if (clipName == null) return;
		Play(clipName);
		clipTime = frame / fps;
		ShowFrame();
	}

	public void Stop() { isPlaying = false; }

	void Update()
	{
		if (!isPlaying || clipName == null) return;
		clipTime += Time.deltaTime;
		ShowFrame();
	}

	void ShowFrame()
	{
		int clip = Array.IndexOf(clipNames, clipName);
		string[] frames = clip >= 0 ? clipFrames[clip] : new[] { clipName };
		spriteId = GetSpriteIdByName(frames[(int)(clipTime * fps) % frames.Length]);
	}
}
