/*
 * Makes args[0] the hero in use: the first other role marked in use goes back to unlocked, the
 * user's role id follows, both are saved, and the returned promise is already resolved with null.
 */
using RSG;

public class ChangeUseHeroCmd : MsgCmd
{
    public ChangeUseHeroCmd(GameApp _app) : base(_app)
    {
    }

    public override IPromise<object> Send(params object[] args)
    {
        Promise<object> p = new Promise<object>();
        RoleInfo role = (RoleInfo)args[0];
        // Excluding role itself means choosing the current hero again leaves it in use.
        RoleInfo old = app.appData.roleData.roles.Find(r => r != role && r.status == (int)ROLE_STATU.UNLOCK_USE);
        if (old != null)
        {
            old.status = (int)ROLE_STATU.UNLOCK;
            old.commit();
        }
        role.status = (int)ROLE_STATU.UNLOCK_USE;
        role.commit();
        app.appData.userInfo.roldId = role.roleId;
        app.appData.userInfo.commit();
        new SaveRoleInfoCmd(app).Send();
        new SaveUserInfoCmd(app).Send();
        p.Resolve(null);
        return p;
    }
}
