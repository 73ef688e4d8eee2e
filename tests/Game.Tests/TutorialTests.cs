/*
 * Gameplay tests of the tutorial level that play it from home with scripted jumps, drags, presses
 * and clicks, and read each tutorial card's text from its TextMeshPro labels. One test follows
 * every step: the step cards, the rewind after a wrong island or a hard landing, a cancelled jump,
 * the magnet and hook items, the shop on the last step, the final win, and a regular level on the
 * next run. The other tests check that leaving mid-tutorial shows the cards again on the next run,
 * and that StayOnObject tracks a UI rect at its offset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UI;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>J31: the tutorial level, played on a first run until the first win.</summary>
    public class TutorialTests : GameplayTest
    {
        /// <summary>
        /// Collects the text of every TutorialPrompt shown after the handler is added, in order.
        /// </summary>
        readonly List<string> cards = new List<string>();

        /// <summary>
        /// Joins all the text labels on the card with " | " so that a title and its body or step
        /// counter can be compared as one string.
        /// </summary>
        static string Card(TutorialPrompt prompt) { return string.Join(" | ", prompt.GetComponentsInChildren<TextMeshProUGUI>().Select(t => t.text)); }

        void Drag(Vector2 from, Vector2 by)
        {
            // The drag is written with invariant formatting so the coordinates keep a '.' decimal
            // separator whatever the culture; the release comes only after 10 frames of holding.
            Play(FormattableString.Invariant($"drag {from.x} {from.y} {from.x + by.x} {from.y + by.y}"), "frames 10", "release", "seconds 1");
        }

        [Fact]
        public void Tutorial_EachStepsCardOnItsIsland_AWrongIslandRewinds_JaniceWinsAndTheNextRunIsARegularLevel()
        {
            PlayFromHome();
            Assert.Equal("Jump\nDrag back from the character and let go to jump to the next island. | 1/10", Card(UIManager.GetInstance<TutorialPrompt>()));
            // The handler is added after the first card is already showing, so cards[0] is the
            // card that comes after the first jump.
            UIManager.OnShowedView += (view, info) => { if (view is TutorialPrompt prompt) cards.Add(Card(prompt)); };

            JumpTo("Tutorial/Island1");
            Assert.Equal(new[] { "Well done! | You jumped!", "Jump strength\nA short drag makes a soft jump. Land softly on the next island. | 2/10" }, cards);

            // Back on the starter, a wrong island: its card, then the rewind and the step's card again.
            JumpTo("Tutorial/StarterIsland");
            // cards[2] is the wrong-island card; the last card repeats cards[1], the card for step
            // 2, and the character is back on Island1.
            Assert.Equal("Wrong island! | Back you go. Aim for the island the step shows.", cards[2]);
            Assert.Equal(cards[1], cards.Last());
            Assert.Contains("character (540, 960) on Tutorial/Island1", host.Screen());

            // Landing at full strength does not count: the character rewinds; a soft jump does.
            JumpTo("Tutorial/Island2", 1000f);
            Assert.Contains("on Tutorial/Island1", host.Screen());
            JumpTo("Tutorial/Island2");
            Assert.Contains("Well done! | A soft landing!", cards);

            // A press and release at the character's spot with no drag counts as a cancelled jump,
            // and the character stays on Island2.
            Play("press 540 960", "release", "seconds 2");
            Assert.Contains("Well done! | Jump cancelled!", cards);
            Assert.Contains("on Tutorial/Island2", host.Screen());

            JumpTo("Tutorial/Island3");
            JumpTo("Tutorial/Island4");
            JumpTo("Tutorial/Island5");
            // The magnet step points at the magnet's slot.
            var focus = typeof(StayOnObject).GetField("focusPoint2D", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            // focusPoint2D is private, so it is read through reflection to check that the focus
            // sits on the magnet's inventory slot.
            Assert.Same(HUD.Instance.GetInventoryItem(EItem.MAGNET).transform, focus.GetValue(HUD.Instance.GetTutorialFocusComponent()));
            Play("click MAGNET");
            JumpTo("Tutorial/Island6");
            Play("click HOOK", "seconds 1.5");
            // The tap lands 30 pixels lower on y than Island7's screen point.
            Vector2 island = OnScreen("island Tutorial/Island7") - new Vector2(0f, 30f);
            Play(FormattableString.Invariant($"press {island.x} {island.y}"), "release", "seconds 3");
            Drag(OnScreen("island Tutorial/Island8") - new Vector2(0f, 50f), new Vector2(0f, 420f));
            JumpTo("Tutorial/Island8");
            Drag(OnScreen("island Tutorial/Island9") - new Vector2(0f, 110f), new Vector2(-100f, -250f));
            // The last step's island is a shop: the cards come once it is closed.
            JumpTo("Tutorial/Island9");
            Assert.NotNull(UIManager.GetInstance<ShopIngamePrompt>());
            Play("click CloseButton", "seconds 3");
            // The shop has to be closed before the step completes and the last card is shown.
            Assert.Contains("Tutorial 8 done", host.Lines);
            Assert.StartsWith("Janice", cards.Last());

            JumpTo("Tutorial/JaniceIsland");
            Assert.NotNull(UIManager.GetInstance<ResultPromptWin>());
            // The items used in the tutorial were its own: the win brings back the saved stock.
            Assert.Equal(1, Manager<InventoryManager>.Instance.GetItem(EItem.HOOK).Quantity);
            // Retry after the win starts a regular level on the normal starter island, with no
            // tutorial prompt.
            Play("click RetryButton", "seconds 3");
            Assert.Contains("character (540, 960) on Start/StarterIsland", host.Screen());
            Assert.Null(UIManager.GetInstance<TutorialPrompt>());
        }

        [Fact]
        public void Tutorial_LeftWhileAGoalCardWaits_TheNextRunShowsItsCards()
        {
            PlayFromHome();
            Assert.NotNull(UIManager.GetInstance<TutorialPrompt>());
            // Quitting while a card is still open means the tutorial starts again on the next
            // play.
            Manager<GameManager>.Instance.QuitToMainMenu();
            Play("seconds 3", "click PlayButton", "seconds 3");
            Assert.NotNull(UIManager.GetInstance<TutorialPrompt>());
        }

        [Fact]
        public void Focus_OnAUiRectFollowsItAtTheOffset()
        {
            Boot();
            Play("frames 10");
            RectTransform target = new GameObject("Target").AddComponent<RectTransform>();
            target.anchoredPosition = new Vector2(100f, 50f);
            StayOnObject focus = new GameObject("Focus").AddComponent<RectTransform>().gameObject.AddComponent<StayOnObject>();
            focus.SetFocusPoint2D(target);
            focus.SetOffset(new Vector2(10f, 0f));
            Play("frames 1");
            // After one frame the anchored position is the target's (100, 50) plus the offset (10,
            // 0), which gives (110, 50).
            Assert.Equal(new Vector2(110f, 50f), ((RectTransform)focus.transform).anchoredPosition);
        }
    }
}
