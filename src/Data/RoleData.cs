/*
 * Lists roles; GetRoleInfoById returns the first role with a matching roleId, or null when none
 * matches.
 */
using System.Collections.Generic;

public class RoleData : IData
{
    public const string ROLE_CHANGE = "role-change";

    public List<RoleInfo> roles = new List<RoleInfo>();

    public RoleInfo GetRoleInfoById(int roleId)
    {
        return roles.Find(r => r.roleId == roleId);
    }
}
