using UnityEngine;

/// <summary>
/// A chapter on the chapter strip. CheckUnlockedChapters locks it until the progression reaches its
/// chapter (15 stages per chapter). A click on an unlocked chapter opens its level panel.
/// </summary>
public class ButtonChapterSelect : MonoBehaviour {

	public GameObject controller;
	public int chapter;
	public bool isUnlocked;

	void OnEnable() {
		Messenger.AddListener<int>("CheckUnlockedChapters", OnCheckUnlockedChapters);
	}

	void OnDisable() {
		Messenger.RemoveListener<int>("CheckUnlockedChapters", OnCheckUnlockedChapters);
	}

	void OnCheckUnlockedChapters(int progression) {
		isUnlocked = progression >= (chapter - 1) * 15;
	}

	void OnClick() {
		if (isUnlocked) {
			ChapterSelectController select = controller.GetComponent<ChapterSelectController>();
			select.chapterSelected = chapter;
			select.DisplayChapterStar(chapter);
			select.MoveBase(select.chapterButtonsBase.transform.localPosition.x, 800f, 0.1f);
		}
	}
}
