/*
 * Checks that a fresh start lands in the lobby stage with its mediator, showing level 1 and 1000
 * coins.
 */
using Xunit;

public class StartTests
{
    [Fact]
    public void GameAppStartsIntoTheLobby()
    {
        var app = TestGame.Start();
        Assert.IsType<LobbyStage>(app.Stage);
        var lobby = app.Stage.GetBean<LobbySystem>();
        Assert.NotNull(lobby);
        Assert.Contains(lobby.mediators, m => m is LobbyMediator);
        Assert.Equal("1", TestGame.Text("lvTxt"));
        Assert.Equal("1.00K", TestGame.Text("coinTxt"));
    }
}
