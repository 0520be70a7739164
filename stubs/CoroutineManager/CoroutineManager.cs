// Replacement for the Coroutine Manager asset. It pauses, resumes and ends only the coroutines
// started through it, and the game starts none there (its coroutines are the engine's, and pausing
// works through Time.timeScale), so these calls only record whether it was told to pause.
public static class CoroutineManager
{
	public static bool paused { get; private set; }

	public static void PauseAllCoroutines() { paused = true; }
	public static void ResumeAllCoroutines() { paused = false; }
	// None were started through it, so there is nothing to end.
	public static void DestroyAllCoroutines() { }
}
