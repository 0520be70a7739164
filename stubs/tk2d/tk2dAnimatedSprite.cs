// Replacement for 2D Toolkit's animated sprite. With placeholder art a clip is one frame: the sprite
// named like the clip. A clone keeps playing the clip its original was playing.
using UnityEngine;

public class tk2dAnimatedSprite : tk2dSprite
{
	public string clipName;
	public bool isPlaying;

	public void Play(string name)
	{
		clipName = name;
		spriteId = GetSpriteIdByName(name);
		isPlaying = true;
	}

	public void PlayFromFrame(int frame)
	{
		if (clipName != null) Play(clipName);
	}

	public void Stop() { isPlaying = false; }
}
