/*
 * Drives the reward tutorial step, visible only while the profile's tutorial index is 1 and the
 * pager shows the Reward page. Init sets that index and page, refreshes, and closes at once if the
 * profile already marks the reward tutorial done; a GetTutorReward event also closes it. Spawning
 * places the character beside the vehicle shop button, then parents the message to it. Each
 * refresh toggles the wrapper and asks that ScoresController be enabled only while the tutorial is
 * inactive.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Playables;

public class RewardTutorial : Tutorial
{
    public override bool IsActive => ProfileInfo.TutorialIndex == index && GUIPager.ActivePageName == page;

    protected override void Awake()
    {
        base.Awake();
        Dispatcher.Subscribe(EventId.GetTutorReward, CloseTutorial, 3);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        Dispatcher.Unsubscribe(EventId.GetTutorReward, CloseTutorial);
    }

    protected override void Init(EventId id = 0, EventInfo info = null)
    {
        base.Init(id, info);
        index = 1;
        page = TutorialPages.Reward.ToString();
        Refresh();

        if (ProfileInfo.rewardTut)
            CloseTutorial();
    }

    protected override async void InstantiateTutorialParts()
    {
        var character = await InstantiateTutorialPart(TutorPrefab.CharacterFromRes, CharacterAnchor,
            TutorialsController.Instance.mainMenuButtons.VehicleShopBtn.position +
            Vector3.right * CharacterXOffset, CharacterYOffset, overrideLayerName: "Character");

        // The message is parented to the character, so nothing more is spawned if the character
        // failed to appear.
        if (!character)
            return;

        var tutorMessageHolder = character.GetComponent<SpriteFromRes>();
        if (isBattleTutor && tutorMessageHolder)
            tutorMessageHolder.SetTextureDimensions(shouldEvenlyAdjustPosX: true);
        var characterSize = tutorMessageHolder
            ? tutorMessageHolder.Sprite.GetComponent<tk2dSlicedSprite>().dimensions
            : character.GetComponent<tk2dSlicedSprite>().dimensions;
        // For a character size of (400, 300), x becomes 400 - 100 = 300 and y becomes 300 - 50 =
        // 250.
        var tutorMessageTextPos = (Vector3) (characterSize + Vector2.right * MessageXOffset);
        tutorMessageTextPos.y = characterSize.y + MessageYOffset;
        await InstantiateTutorialPart(TutorPrefab.TutorialMessage, TutorialMessageAnchor,
            position: tutorMessageTextPos, parentTransform: character.transform, adjustPos: false,
            key: "tutorialMessageKey_11_23");
    }

    /// <summary>
    /// Evaluates to -50.
    /// </summary>
    protected override float MessageYOffset => -195 + 145;
    protected override float MessageXOffset => -100f;
    /// <summary>
    /// Evaluates to -525.
    /// </summary>
    protected override float CharacterYOffset => -1000 + 475;
    protected override float CharacterXOffset => 58f;
    protected override bool isBattleTutor => true;

    protected override IEnumerator RefreshingRoutine()
    {
        holder.Wrapper.SetActive(IsActive);
        Dispatcher.Send(EventId.ChangeElementStateRequest,
            new EventInfo_U(new ChangeElementStateRequestInfo(this, typeof(ScoresController), !IsActive)));
        yield return new WaitForEndOfFrame();
    }
}
