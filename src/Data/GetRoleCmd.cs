/*
 * Unlocks the role whose id is args[0], which must be a boxed int, then saves role data and
 * commits the queued events.
 */
using RSG;

public class GetRoleCmd : MsgCmd
{
    public GetRoleCmd(GameApp _app) : base(_app)
    {
    }

    public override IPromise<object> Send(params object[] args)
    {
        Promise<object> p = new Promise<object>();
        RoleInfo role = app.appData.roleData.GetRoleInfoById((int)args[0]);
        role.status = (int)ROLE_STATU.UNLOCK;
        app.appData.roleData.changeProperty(RoleData.ROLE_CHANGE);
        new SaveRoleInfoCmd(app).Send();
        // Commits run after the save, and the role's status-change handlers run before the
        // role-change handlers.
        role.commit();
        app.appData.roleData.commit();
        p.Resolve(null);
        return p;
    }
}
