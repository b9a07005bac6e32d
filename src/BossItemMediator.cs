/*
 * Specializes the role item for the boss entity. Its model refresh replaces the base one entirely,
 * so no body, head or weapon parts are swapped and bulletPos stays unset. It only sets the
 * animator's WeaponType and fires the Stand trigger.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using PureMVC.Patterns.Mediator;
using PureMVC.Interfaces;
using UnityEngine.AI;
using RSG;

public class BossItemMediator: RoleItemMediator
{

	private Transform weapon;

	public override IPromise DoStop()
	{
		if(weapon != null)
		Destroy(weapon.gameObject);

		return base.DoStop();
	}

	protected override void RefreshHeroModel()
	{
		var modelComponent = _roleEntity.GetComponent<HeroModelComponent>();
		hero.SetInteger("WeaponType",modelComponent.weaponConfig.WeaponType);
		hero.SetTrigger(MotionState.Stand.ToString());
	}
}
