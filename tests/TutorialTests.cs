/*
 * Checks the reward tutorial and the fortune button built by Program. Each test resets the scene
 * and makes the Reward page active, so the tutorial normally opens on its own page. Tests that
 * need another page switch to it before building. Wrapper and Character look up the tutorial's
 * children by path.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialTests
{
    public TutorialTests()
    {
        TestScene.Reset();
        GUIPager.SetActivePage(TutorialPages.Reward.ToString());
    }

    private static GameObject Wrapper(RewardTutorial tutorial)
    {
        return tutorial.transform.Find("Wrapper").gameObject;
    }

    private static Transform Character(RewardTutorial tutorial)
    {
        // SingleOrDefault gives null for an empty anchor and throws for more than one child, so a
        // duplicated character also fails the tests.
        return tutorial.transform.Find("Wrapper/CharacterAnchor").Cast<Transform>().SingleOrDefault();
    }

    private static bool ScoresShown => HangarController.Instance.transform.Find("Scores").gameObject.activeSelf;

    [Fact]
    public void TheRewardTutorialPlacesItsCharacterAndMessageAndClosesOnTheReward()
    {
        var tutorial = Program.BuildRewardTutorial();
        EngineHost.Frames(2);

        Assert.True(tutorial.IsActive);
        Assert.True(Wrapper(tutorial).activeSelf);
        var character = Character(tutorial);
        // The character sits at 458, -825 on layer 12 with a 300 × 200 sprite. Its message shows
        // the key text and is placed at 200, 150 inside it.
        Assert.Equal(new Vector3(458f, -825f, 0f), character.position);
        Assert.Equal(12, character.gameObject.layer);
        Assert.Equal(new Vector2(300f, 200f), character.GetComponent<SpriteFromRes>().Sprite.dimensions);
        var message = character.GetComponentInChildren<tk2dTextMesh>();
        Assert.Equal("tutorialMessageKey_11_23", message.text);
        Assert.Equal(new Vector3(200f, 150f, 0f), message.transform.localPosition);
        Assert.False(ScoresShown);

        // One frame after GetTutorReward, the index is 2, the wrapper is hidden, the character is
        // removed and the hangar's scores show again.
        Dispatcher.Send(EventId.GetTutorReward, new EventInfo_SimpleEvent());
        EngineHost.Frame();

        Assert.Equal(2, ProfileInfo.TutorialIndex);
        Assert.False(Wrapper(tutorial).activeSelf);
        Assert.Null(Character(tutorial));
        Assert.True(ScoresShown);
    }

    [Fact]
    public void TheRewardTutorialDoesNotOpenWhenTheRewardWasTaken()
    {
        // A profile at index 1 with rewardTut already set skips the tutorial: the index still
        // reaches 2 and nothing is shown.
        var tutorial = Program.BuildRewardTutorial(@"{ ""tutorialIndex"": 1, ""rewardTut"": true }");
        EngineHost.Frames(2);

        Assert.Equal(2, ProfileInfo.TutorialIndex);
        Assert.False(Wrapper(tutorial).activeSelf);
        Assert.Null(Character(tutorial));
    }

    [Fact]
    public void TheTutorialWaitsForItsPageThenShowsItsMessage()
    {
        GUIPager.SetActivePage("Armory");
        var tutorial = Program.BuildRewardTutorial();
        EngineHost.Frames(2);
        // Built while Armory is active, the tutorial stays hidden. It shows its message two frames
        // after the Reward page becomes active.
        Assert.False(Wrapper(tutorial).activeSelf);
        Assert.Null(Character(tutorial));

        GUIPager.SetActivePage(TutorialPages.Reward.ToString());
        EngineHost.Frames(2);

        Assert.True(Wrapper(tutorial).activeSelf);
        Assert.Equal("tutorialMessageKey_11_23", Character(tutorial).GetComponentInChildren<tk2dTextMesh>().text);
    }

    [Fact]
    public void ACharacterWithoutASpriteFromResourcesPlacesTheMessageByItsOwnSlicedSprite()
    {
        // The finally block restores the game, so a failure cannot leave later tests on Iron
        // Tanks. Without a sprite from resources, the message lands at 160, 130.
        GameData.CurrentGame = Game.IronTanks;
        try
        {
            var tutorial = Program.BuildRewardTutorial();
            EngineHost.Frames(2);

            Assert.Equal(new Vector3(160f, 130f, 0f), Character(tutorial).GetComponentInChildren<tk2dTextMesh>().transform.localPosition);
        }
        finally
        {
            GameData.CurrentGame = Game.WarfareRobots;
        }
    }

    [Theory]
    [InlineData(FortunePage.RoulettState.NonActive, true, "Spin")]
    [InlineData(FortunePage.RoulettState.NonActive, false, "OK")]
    [InlineData(FortunePage.RoulettState.Rotate, true, "Stop")]
    public void TheFortuneButtonShowsOneCaptionForTheWheelsState(FortunePage.RoulettState state, bool activeForActions, string caption)
    {
        var button = Program.BuildFortuneButton();

        // Each state shows exactly one label: Spin for an idle wheel open to actions, OK for an
        // idle wheel that is not, and Stop while it turns.
        button.SetCurrentFortunePageState(state, activeForActions);

        Assert.Equal(new[] { caption }, button.GetComponentsInChildren<tk2dTextMesh>().Select(label => label.name));
    }
}
