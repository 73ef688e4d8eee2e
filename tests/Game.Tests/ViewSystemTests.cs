/*
 * These tests boot the game, drive it through `Play` commands (frame counts, clicks, key presses)
 * and then check printed log lines, trimmed screen text and `UIManager` state. Views open and
 * close only as frames pass, so each test plays frames between acting and asserting. Some tests
 * strip components from loaded prefabs, or build bare GameObjects, to reach edge cases directly.
 */
using System.Linq;
using TMPro;
using UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>J01 boot and permission, J08 the back key, J48 the view system, J56 localized labels.</summary>
    public class ViewSystemTests : GameTest
    {
        /// <summary>
        /// The sorting layer and sorting order that the layer tests check live on the Canvas of the
        /// view's Visual, not on the view itself.
        /// </summary>
        static Canvas CanvasOf(View view) { return view.Visual.GetComponent<Canvas>(); }

        [Fact]
        public void StartCommand_NoPermissionToAsk_ShowsTheSplashScreen()
        {
            // The command script plays 30 frames and then dumps the screen. With no permission
            // needed, boot goes straight to the splash on the Main layer.
            string[] lines = StartCommand("frames 30\nscreen\n", "--save", saveFolder);
            Assert.Contains("view shown: SplashScreen", lines);
            Assert.Contains("SplashScreen [Main]", lines);
            Assert.DoesNotContain("view shown: PermissionRequestPrompt", lines);
        }

        [Fact]
        public void Permission_AskedAndGranted_GoesOnToTheSplashScreen()
        {
            // When permission is needed the prompt comes first, and the splash must stay absent
            // until ConfirmButton is clicked.
            Boot(device => device.PermissionNeeded = true);
            Play("frames 10");
            Assert.True(Printed("view shown: PermissionRequestPrompt"));
            Assert.Null(Shown<SplashScreen>());
            Play("click ConfirmButton", "frames 10");
            Assert.True(Printed("view shown: SplashScreen"));
            Assert.True(Printed("view closed: PermissionRequestPrompt"));
        }

        [Fact]
        public void Permission_Refused_KeepsThePrompt()
        {
            // Because the grant is refused, confirming cannot move on: the prompt stays and the
            // splash never appears.
            Boot(device => { device.PermissionNeeded = true; device.PermissionGranted = false; });
            Play("frames 10", "click ConfirmButton", "frames 10");
            Assert.NotNull(Shown<PermissionRequestPrompt>());
            Assert.Null(Shown<SplashScreen>());
        }

        [Fact]
        public void Localization_LabelShowsItsTextAndAMissingKeyShowsItself()
        {
            Boot(device => device.PermissionNeeded = true);
            Play("frames 10");
            // Lines of the screen dump are trimmed before matching because the dump indents them,
            // and label text appears inside quotes.
            Assert.Contains("\"Storage access\"", host.Screen().Split('\n').Select(l => l.Trim()));
            GameObject label = new GameObject("Label");
            // The key has no entry, so after one frame the label falls back to showing the key
            // itself.
            label.AddComponent<TextLocalization>().text.key = "NO_SUCH_KEY";
            Play("frames 1");
            Assert.Equal("NO_SUCH_KEY", label.GetComponent<TextMeshProUGUI>().text);
        }

        [Fact]
        public void Views_LayersSortingOrdersAndClosing()
        {
            Boot();
            Play("frames 10");
            GenericPrompt.Pop(GenericPrompt.CannedMessage.UNAVAILABLE_CONTENT);
            Play("frames 5");
            GenericPrompt prompt = Shown<GenericPrompt>();
            Assert.Equal("Prompt", prompt.Visual.transform.parent.name);
            Assert.Equal("Prompt", CanvasOf(prompt).sortingLayerName);
            // A view's sorting order is its layer base plus the child count of its Visual. For
            // example, a prompt whose Visual has 3 children gets 2003, while the Main layer starts
            // from 1000.
            Assert.Equal(2000 + prompt.Visual.transform.childCount, CanvasOf(prompt).sortingOrder);
            Assert.Equal(1000 + Shown<SplashScreen>().Visual.transform.childCount, CanvasOf(Shown<SplashScreen>()).sortingOrder);
            Assert.True(UIManager.PromptOnScreen);
            Assert.Contains("\"This content is not available right now. Check your internet connection.\"", host.Screen().Split('\n').Select(l => l.Trim()));
            // The UNAVAILABLE_CONTENT message offers only CloseButton, so ConfirmButton is
            // inactive.
            Assert.False(prompt.transform.Find("ConfirmButton").gameObject.activeSelf);
            Play("click CloseButton", "frames 3");
            Assert.True(Printed("view closed: GenericPrompt"));
            Assert.Null(Shown<GenericPrompt>());
            Assert.False(UIManager.PromptOnScreen);
        }

        [Fact]
        public void MainLayer_ReplacesItsViewKeepsABackStackAndIgnoresTheSameType()
        {
            Boot(device => device.PermissionNeeded = true);
            Play("frames 10", "click ConfirmButton", "frames 10");
            SplashScreen splash = Shown<SplashScreen>();
            // Showing a type that already holds the Main layer is ignored: the same instance stays
            // and no second one is made.
            UIManager.ShowView(typeof(SplashScreen));
            Play("frames 10");
            Assert.Same(splash, Shown<SplashScreen>());
            Assert.Single(UIManager.GetInstances<SplashScreen>());
            // Going back pops the Main back stack to the permission prompt that preceded the
            // splash.
            UIManager.PreviousMainView();
            Play("frames 10");
            Assert.NotNull(Shown<PermissionRequestPrompt>());
            Assert.Null(Shown<SplashScreen>());
        }

        /// <summary>A view that ships no prefab under Resources/UI.</summary>
        public class UnshippedView : View { }

        [Fact]
        public void Show_AMissingPrefabOrCanvasShowsNothingAndFreesTheNextShow_APreloadedPrefabNeedsNoViewComponent()
        {
            Boot();
            Play("frames 10");
            // This view has no prefab, so the show yields nothing. `Transitioning` must fall back
            // to false, or every later show would be held up.
            UIManager.ShowView<UnshippedView>();
            Play("frames 5");
            Assert.False(UIManager.Transitioning);
            // With its Canvas stripped, the prefab still cannot be shown, and the Main layer must
            // end up with no children.
            Object.DestroyImmediate(Resources.Load<GameObject>("UI/PreStoryScreen/PreStoryScreen").GetComponent<Canvas>());
            UIManager.ShowView<PreStoryScreen>();
            Play("frames 5");
            Assert.False(UIManager.Transitioning);
            Assert.Equal(0, UIManager.Canvas.transform.Find("Main").childCount);

            // With the view component stripped, a preloaded prefab must still show a Visual and
            // end the transition.
            Object.DestroyImmediate(Resources.Load<GameObject>("UI/AgreementPrompt/AgreementPrompt").GetComponent<AgreementPrompt>());
            UIManager.PreloadView<AgreementPrompt>();
            Play("frames 2");
            UIManager.ShowView<AgreementPrompt>();
            Play("frames 5");
            Assert.NotNull(Shown<AgreementPrompt>().Visual);
            Assert.False(UIManager.Transitioning);
        }

        [Fact]
        public void Button_IsSelectableWhileEnabled()
        {
            UButton button = Add<UButton>("Button");
            // `Selectable.allSelectables` lists only enabled selectables, so toggling `enabled`
            // removes the button and adds it back.
            Assert.Contains(button, Selectable.allSelectables);
            button.enabled = false;
            Assert.DoesNotContain(button, Selectable.allSelectables);
            button.enabled = true;
            Assert.Contains(button, Selectable.allSelectables);
        }

        [Fact]
        public void JustifiedGrid_FromTheRightTheLastPartialLineStartsAtItsOwnCorner()
        {
            RectTransform grid = new GameObject("Grid").AddComponent<RectTransform>();
            grid.sizeDelta = new Vector2(300f, 300f);
            // Seven cells in a 300 by 300 grid with three columns fill rows of 3, 3 and 1. The
            // asserted positions show 100-unit cells.
            for (int i = 0; i < 7; i++) new GameObject("Cell" + i).AddComponent<RectTransform>().SetParent(grid, false);
            JustifiedGridLayoutGroup layout = grid.gameObject.AddComponent<JustifiedGridLayoutGroup>();
            // The fixed column count of 3 is set through the serialized field names.
            Serialized.Set(layout, "m_Constraint", GridLayoutGroup.Constraint.FixedColumnCount);
            Serialized.Set(layout, "m_ConstraintCount", 3);
            layout.startCorner = GridLayoutGroup.Corner.UpperRight;
            // Horizontal layout runs before vertical, and the anchored positions are complete only
            // after both passes.
            layout.SetLayoutHorizontal();
            layout.SetLayoutVertical();
            // Starting from the upper right, cell 0 centres in the top-right slot at (250, -50).
            // Cell 6 sits alone in the third row at y -250, but at x 50 in the left column rather
            // than the right.
            Assert.Equal(new Vector2(250f, -50f), ((RectTransform)grid.GetChild(0)).anchoredPosition);
            Assert.Equal(new Vector2(50f, -250f), ((RectTransform)grid.GetChild(6)).anchoredPosition);
        }

        [Fact]
        public void BackKey_GoesToTheFrontViewThatCatchesIt()
        {
            Boot();
            Play("frames 10");
            GenericPrompt.Pop(GenericPrompt.CannedMessage.QUIT_GAME);
            // Escape goes to the frontmost view that catches it: the quit prompt closes and the
            // splash stays.
            Play("frames 5", "key Escape", "frames 3");
            Assert.Null(Shown<GenericPrompt>());
            Assert.NotNull(Shown<SplashScreen>());
        }

        [Fact]
        public void BackKey_DoesNothingWhileAViewIsInTransitionOrAModalIsOpen()
        {
            Boot();
            Play("frames 10");
            GenericPrompt.Pop(GenericPrompt.CannedMessage.QUIT_GAME);
            Play("frames 5");
            // The second prompt is popped with no frames in between, so a transition is still
            // running and the next Escape is ignored, leaving both prompts.
            GenericPrompt.Pop(GenericPrompt.CannedMessage.UNAVAILABLE_CONTENT);
            Assert.True(UIManager.Transitioning);
            Play("key Escape", "frames 3");
            Assert.Equal(2, UIManager.GetInstances<GenericPrompt>().Length);
            Play("key Escape", "frames 3");
            Assert.Single(UIManager.GetInstances<GenericPrompt>());
            // An open modal blocks the back key, so the remaining prompt survives.
            UIManager.ShowView<PermissionRequestPrompt>(ViewLayers.Modal);
            Play("frames 5", "key Escape", "frames 3");
            Assert.True(UIManager.ModalOnScreen);
            Assert.Single(UIManager.GetInstances<GenericPrompt>());
            // Once the modal is force-closed, Escape reaches the last prompt again.
            UIManager.ForceClose(Shown<PermissionRequestPrompt>());
            Play("key Escape", "frames 3");
            Assert.Empty(UIManager.GetInstances<GenericPrompt>());
        }

        [Fact]
        public void QuitPrompt_ConfirmQuitsTheGame()
        {
            Boot();
            Play("frames 10");
            GenericPrompt.Pop(GenericPrompt.CannedMessage.QUIT_GAME);
            Play("frames 5");
            Assert.Contains("\"Quit\"", host.Screen().Split('\n').Select(l => l.Trim()));
            // No frames are played after the click, so the quit request is made during the click
            // itself.
            Play("click ConfirmButton");
            Assert.True(host.QuitRequested);
        }
    }
}
