/*
 * Plays the game through a Handset as a user would, pressing keys and checking the shown texts and
 * the button labels found by their x:Name. Each test starts a fresh Handset, which builds a new
 * App on the manifest's start page. A key is a button number in screen order, so the same key
 * picks a different choice on each screen.
 */
using System.Windows.Controls;
using Microsoft.Advertising.Mobile.UI;
using Phone;
using Xunit;

namespace RaptorAttack.Tests
{
    // The game as the phone plays it: App started on the manifest's start page, the user's keys pressed
    public class GameTests
    {
        /// <summary>
        /// RemoveEmptyEntries makes an empty string press nothing, leaving the start page; keys are
        /// pressed in order, each on the page the previous key left shown.
        /// </summary>
        static Handset Play(string keys)
        {
            var handset = new Handset();
            foreach (var key in keys.Split(' ', System.StringSplitOptions.RemoveEmptyEntries))
                handset.Press(key);
            return handset;
        }

        static string Text(Handset handset)
        {
            // FindName gives null for a missing name, so a page without textBlock1 fails here with
            // a NullReferenceException rather than an assertion.
            return ((TextBlock)handset.Page.FindName("textBlock1")).Text;
        }

        static object Content(Handset handset, int button)
        {
            // The x:Name is built from the number, so 3 gives button3.
            return ((Button)handset.Page.FindName("button" + button)).Content;
        }

        [Fact]
        public void StartsOnTheIntroWithTheAdBanner()
        {
            var handset = Play("");
            // Screen lists every TextBlock's text in tree order, the empty one included, then the
            // buttons numbered from 1.
            Assert.Equal(new[] { "RAPTOR ATTACK", "raptor attack", "Screams and terror wake you from your \n afternoon nap, you know the raptors \n have come! What to do?", "",
                "1: go upstairs", "2: head for the street", "3: to the kitchen", "4: nothing" }, handset.Screen());
            var ad = (AdControl)handset.Page.FindName("adControl1");
            Assert.Equal("YOUR_APPLICATION_ID", ad.ApplicationId);
            Assert.Equal("YOUR_AD_UNIT_ID", ad.AdUnitId);
        }

        [Fact]
        public void MovesBetweenRooms()
        {
            var handset = Play("4 1");
            Assert.Equal("You are in the bedroom.", Text(handset));
            handset.Press("1");
            Assert.StartsWith("You are in the bathroom", Text(handset));
            handset.Press("2");
            handset.Press("2");
            Assert.StartsWith("You look out from your balcony", Text(handset));
            handset.Press("2");
            handset.Press("4");
            Assert.Equal("You are in the living room.", Text(handset));
            handset.Press("3");
            Assert.Equal("You are in your kitchen.", Text(handset));
            handset.Press("2");
            Assert.Equal("You are in the living room.", Text(handset));
            Assert.Equal("to the kitchen", Content(handset, 3));
        }

        [Fact]
        public void ItemsChangeTheChoices()
        {
            // The labels follow what the player holds: after 2 the fourth button offers the steak,
            // and pressing it turns that label back to nothing.
            var handset = Play("3 1");
            Assert.Equal("nothing", Content(handset, 1));
            handset.Press("2");
            Assert.Equal("place steak", Content(handset, 4));
            handset.Press("4");
            Assert.Equal("nothing", Content(handset, 4));
            handset.Press("1");
            handset.Press("1");
            Assert.Equal("take knife", Content(handset, 1));
            handset.Press("1");
            Assert.Equal("nothing", Content(handset, 1));
        }

        [Theory]
        [InlineData("3 1 2 4 1 1 1 2 4 2", "ride majestically into the distance.", "you win")]
        [InlineData("3 1 2 4 2", "blindsided by another raptor.", "dead")]
        [InlineData("3 1 2 2", "It easily catches and noms you!", "dead")]
        [InlineData("1 3", "That's a Raptor in the bedroom! You're dead!", "dead")]
        [InlineData("1 2 1", "is just too slow...", "dead")]
        public void EndingsLeaveOnlyPlayAgain(string keys, string ending, string choice)
        {
            // The three extra presses after the ending check that buttons 1 to 3 change nothing
            // there: the ending text and labels must survive them.
            var handset = Play(keys + " 1 2 3");
            Assert.EndsWith(ending, Text(handset));
            Assert.Equal(new object[] { choice, choice, choice, "play again?" }, new[] { Content(handset, 1), Content(handset, 2), Content(handset, 3), Content(handset, 4) });
        }

        [Fact]
        public void PlayAgainClearsTheItems()
        {
            // 3 1 2 2 reaches the ending where the raptor catches the player, and 4 then presses
            // play again?, which must bring back the opening text with button 4 reading nothing.
            var handset = Play("3 1 2 2 4");
            Assert.StartsWith("Screams and terror wake you", Text(handset));
            Assert.Equal("nothing", Content(handset, 4));
        }

        [Fact]
        public void LeavingAndComingBackKeepsTheGame()
        {
            // start deactivates the app and builds a new App, so the bathroom and its choices can
            // come back only through the State the page saved.
            var handset = Play("1 1 1 start");
            Assert.StartsWith("You are in the bathroom", Text(handset));
            Assert.Equal("nothing", Content(handset, 1));
            handset.Press("2");
            handset.Press("4");
            Assert.Equal("You are in the living room.", Text(handset));

            // Here the ending itself must survive reactivation, still offering play again? on
            // button 4.
            handset = Play("3 1 2 4 2 start");
            Assert.EndsWith("blindsided by another raptor.", Text(handset));
            Assert.Equal("play again?", Content(handset, 4));
        }
    }
}
