/*
 * Drives the friend screens end to end by running the example program against the test game
 * server, then reads back both the printed screen dumps and the server's player records.
 * FromFriendTop puts the route from start to the friend top in front of each script. Ids reads an
 * id list from a player's server record, and Rows pulls row names out of the last screen dump.
 * Each test opens its own ExampleHost, so server state starts fresh for every test. A test that
 * plays twice in one host sees the changes its first run made.
 */
using System.Linq;
using System.Text.RegularExpressions;
using StandIn;
using Xunit;

namespace MonsterDash.Tests
{
    /// <summary>
    /// The friend screens from the footer's Friend button. Player 1 has friends 2 (level 12, seen 3 h ago, one monster
    /// without passive skill) and 4 (level 8, seen 10 min ago, a monster with two passive skills), requests from 3 and 5;
    /// player 6 is a stranger.
    /// </summary>
    public class FriendTests
    {
        /// <summary>
        /// Builds on ExampleHost.ToHome, so the given commands run only after the friend top has
        /// had three seconds to load.
        /// </summary>
        static string[] FromFriendTop(params string[] commands)
        {
            return ExampleHost.ToHome.Concat(new[] { "click Footer/Friend", "wait 3" }).Concat(commands).ToArray();
        }

        /// <summary>
        /// Reads the named array, such as friendIds or friendRequestIds, from the server's record
        /// at call time, so it shows what the program sent rather than what it displayed.
        /// </summary>
        static int[] Ids(ExampleHost host, int playerId, string list)
        {
            return ServerState.List(host.Server.State.Player(playerId), list).Select(t => (int)t).ToArray();
        }

        /// <summary>The rows' names (player names) and skill headers of the last screen printed, in order.</summary>
        static string[] Rows(string output)
        {
            // Only the text after the last "> screen" is searched, so earlier dumps of the same
            // run don't mix in; output without any dump makes LastIndexOf give -1 and Substring
            // throw.
            string screen = output.Substring(output.LastIndexOf("> screen"));
            // The six-to-eight-space indent picks out the labels of list rows; skill headers and
            // player names both count as rows and keep their screen order.
            return Regex.Matches(screen, "^ {6,8}(?:playerNameLabel|skillNameLabel) \"(.*)\"", RegexOptions.Multiline).Select(m => m.Groups[1].Value).ToArray();
        }

        [Fact]
        public void TheFriendListSortsByLastPlay()
        {
            using (var host = new ExampleHost())
            {
                string listed = host.PlayRegistered(1, FromFriendTop("click FriendListBtn", "wait 3", "screen"));
                Assert.Equal(new[] { "モンスター花子", "はやて四郎" }, Rows(listed));
                // Sorting by last play puts friend 4 (seen 10 minutes ago) ahead of friend 2 (seen
                // 3 hours ago), which reverses the default order checked above; the count label
                // shows 2 of a limit of 20.
                string sorted = host.PlayRegistered(1, FromFriendTop("click FriendListBtn", "wait 3", "click SortBtn", "wait 2",
                    "click sortDialog/LastPlayBtn", "click sortDialog/OKBtn", "wait 3", "screen"));
                Assert.Equal(new[] { "はやて四郎", "モンスター花子" }, Rows(sorted));
                Assert.Contains("friendCountLabel \"2/20\"", sorted);
            }
        }

        [Fact]
        public void ThePassiveSkillSortListsAFriendOnceUnderEachOfItsSkills()
        {
            using (var host = new ExampleHost())
            {
                string output = host.PlayRegistered(1, FromFriendTop("click FriendListBtn", "wait 3", "click SortBtn", "wait 2",
                    "click sortDialog/PropertyBtn", "click sortDialog/OKBtn", "wait 3", "screen"));
                // Friend 4 appears once under each of its two skills, and friend 2, which has no
                // passive skill, appears under the untranslated no-property key, so every header
                // has exactly one player row.
                Assert.Equal(new[] { "スタミナ回復", "はやて四郎", "スピードアップ", "はやて四郎", "Menu_Common_NonProperty", "モンスター花子" }, Rows(output));
                Assert.Contains("friendCountLabel \"2/20\"", output);
            }
        }

        [Fact]
        public void ARequestFoundByIdIsApprovedByThatPlayerIntoBothLists()
        {
            using (var host = new ExampleHost())
            {
                // The search takes a nine-digit zero-padded id, and submitting puts the request
                // into player 6's friendRequestIds, not into player 1's friendIds.
                string found = host.PlayRegistered(1, FromFriendTop("click FriendSearchBtn", "wait 3", "type InputDialog/Input 000000006",
                    "click InputDialog/OKBtn", "wait 3", "screen", "click SubmitBtn", "wait 3"));
                Assert.Contains("playerNameLabel \"むさし六平\"", found);
                Assert.Equal(new[] { 1 }, Ids(host, 6, "friendRequestIds"));
                // Player 6 then plays in the same host, sees player 1's request and approves it;
                // each player lands in the other's list and the request is used up.
                string approved = host.PlayRegistered(6, FromFriendTop("click FriendRequestListBtn", "wait 3", "screen", "click Tap", "wait 1",
                    "click YesBtn", "wait 3", "click infoDialog/OKBtn", "wait 3"));
                Assert.Contains("playerNameLabel \"ダッシュ太郎\"", approved);
                // Player 6 is added after the existing friends 2 and 4.
                Assert.Equal(new[] { 2, 4, 6 }, Ids(host, 1, "friendIds"));
                Assert.Equal(new[] { 1 }, Ids(host, 6, "friendIds"));
                Assert.Empty(Ids(host, 6, "friendRequestIds"));
            }
        }

        [Fact]
        public void AnIdShorterThanNineDigitsKeepsTheSearchOff()
        {
            using (var host = new ExampleHost())
            {
                // Eight digits start no search, so the search dialog stays open with no result
                // card.
                string output = host.PlayRegistered(1, FromFriendTop("click FriendSearchBtn", "wait 3", "type InputDialog/Input 00000006",
                    "click InputDialog/OKBtn", "wait 3", "screen"));
                Assert.DoesNotContain("むさし六平", output);
                Assert.Contains("titleLabel \"Menu_Friend_Search_DialogTitle\"", output.Substring(output.LastIndexOf("> screen")));
                Assert.DoesNotContain("SearchResult", output.Substring(output.LastIndexOf("> screen"))); // no card without a result
            }
        }

        [Fact]
        public void ARequestIsRejected()
        {
            using (var host = new ExampleHost())
            {
                // Rejecting the first request removes only player 3's; the list then shows the
                // remaining request from player 5, and the friends are untouched.
                string output = host.PlayRegistered(1, FromFriendTop("click FriendRequestListBtn", "wait 3", "click Tap", "wait 1",
                    "click NoBtn", "wait 4", "screen"));
                Assert.Equal(new[] { 5 }, Ids(host, 1, "friendRequestIds"));
                Assert.Equal(new[] { 2, 4 }, Ids(host, 1, "friendIds"));
                Assert.Equal(new[] { "いつき五月" }, Rows(output));
            }
        }

        [Fact]
        public void AllRequestsAreRejected()
        {
            using (var host = new ExampleHost())
            {
                // Rejecting all requests needs the type B confirm dialog's right button;
                // afterwards the empty list shows its no-request message key.
                string output = host.PlayRegistered(1, FromFriendTop("click FriendRequestListBtn", "wait 3",
                    "click FriendRequestListApproveDenyAll", "wait 2", "click confirmDialogTypeB/RightBtn", "wait 4", "screen"));
                Assert.Empty(Ids(host, 1, "friendRequestIds"));
                Assert.Equal(new[] { 2, 4 }, Ids(host, 1, "friendIds"));
                Assert.Contains("detailLabel \"Menu_Friend_RequestList_NoFriendRequest_DialogDetail\"", output);
            }
        }

        [Fact]
        public void AFriendIsDeletedFromItsDetail()
        {
            using (var host = new ExampleHost())
            {
                // Deleting from the detail removes the friendship on both sides: 2 leaves 1's list
                // and 1 leaves 2's.
                string output = host.PlayRegistered(1, FromFriendTop("click FriendListBtn", "wait 3", "click Tap", "wait 3",
                    "click FriendDelete", "wait 2", "click confirmDialogTypeB/RightBtn", "wait 4", "screen"));
                Assert.Equal(new[] { 4 }, Ids(host, 1, "friendIds"));
                Assert.DoesNotContain(1, Ids(host, 2, "friendIds"));
                Assert.Equal(new[] { "はやて四郎" }, Rows(output));
            }
        }

        [Fact]
        public void TheInviteScreenSharesTheInvite()
        {
            using (var host = new ExampleHost())
            {
                // Each share button only prints the URL it opens; the back button then returns to
                // FriendTop, which is checked on the last "scene " line of the output.
                string output = host.PlayRegistered(1, FromFriendTop("click FriendInviewBtn", "wait 3", "click FriendInviteLineBtn",
                    "click FriendInviteEMailBtn", "click BackSceneBtn", "wait 3"));
                Assert.Contains("OpenURL: line://msg/text/", output);
                Assert.Contains("OpenURL: mailto:?subject=", output);
                Assert.EndsWith("scene FriendTop", output.Split('\n').Last(l => l.StartsWith("scene ")).Trim());
            }
        }
    }
}
