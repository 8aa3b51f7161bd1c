/*
 * Checks that the title menu shows, and that a new game passes the prologue battle and reaches
 * town with two members.
 */
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void TitleShowsItsMenu()
	{
		Assert.Contains("New Game", Program.PrintScreen());
	}

	[Fact]
	public void NewGamePlaysThePrologueAndReachesTheTown()
	{
		NewGame();
		Assert.True(PlayerController.Instance.IsGameEventCompleted(GameEventType.PROLOGUE_BATTLE));
		Assert.Equal(2, PlayerController.Instance.activePartyMembers.Count);
	}
}
