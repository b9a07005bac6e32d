/// <summary>
/// The lobby: the lobby screen and the 3D hero preview it shows.
/// </summary>
public class LobbyStage : Stage
{
    public override void DoStart()
    {
        AddSystem(new LobbySystem());
        AddSystem(new UIRoleSystem(), new UIRoleData());
        base.DoStart();
    }
}
