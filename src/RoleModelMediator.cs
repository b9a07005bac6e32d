/*
 * Drives a standalone role model's animator and swaps a weapon prefab under a set parent. The
 * animator integer "Type" selects the state: Run and the context-menu actions each write one
 * value, and Trigger sets any named trigger. Weapons load by name from the Prefabs/Weaps folder,
 * and the held one is destroyed before a new one is made.
 */
using System;
using UnityEngine;
using PureMVC.Patterns.Mediator;
using PureMVC.Interfaces;
using RSG;

public class RoleModelMediator: BaseMediator
{
    [SerializeField]
    private Transform weapParent;
    private Animator animator;

    [SerializeField]
    private GameObject weapon;

    void Start()
    {
        // animator is set in Start, so Run and Trigger must not be called before the object's
        // first frame.
        animator = GetComponent<Animator>();
    }

    public override IPromise DoInit()
    {
        return base.DoInit();
    }
    public override IPromise DoStart()
    {
        return base.DoStart();
    }
    public override IPromise DoStop()
    {
        return base.DoStop();
    }

    public void Run()
    {
        // Run writes 1, the menu actions write 2 to 7, and Revive writes 0.
        animator.SetInteger("Type",1);
    }
    public void Trigger(string trigger)
    {
        animator.SetTrigger(trigger);
    }

    [ContextMenu("Attack1")]
    void attack1()
    {
        animator.SetInteger("Type",2);
    }

    [ContextMenu("Attack2")]
    void attack2()
    {
        animator.SetInteger("Type",3);
    }

    [ContextMenu("Attack3")]
    void attack3()
    {
        animator.SetInteger("Type",4);
    }

    [ContextMenu("Victory")]
    void Victory()
    {
        animator.SetInteger("Type",5);
    }

    [ContextMenu("Defeated")]
    void Defeated()
    {
        animator.SetInteger("Type",6);
    }

    [ContextMenu("Die")]
    void Die()
    {
        animator.SetInteger("Type",7);
    }

    [ContextMenu("Revive")]
    void Revive()
    {
        animator.SetInteger("Type",0);
    }

    void DestroyWeapon()
    {
        if(weapon != null)
        {
            Destroy(weapon);
            // Cleared so the field never points at a destroyed object and a second call does
            // nothing.
            weapon = null;
        }
    }

    void DestroyAddWeapon(string name)
    {
        DestroyWeapon();
        AddWeapon(name);
    }

    void AddWeapon(string name)
    {

        // The name is appended to the folder path, so "001" loads Prefabs/Weaps/001. When called
        // from DestroyAddWeapon, a missing asset throws after the old weapon is already gone,
        // leaving weapon null.
        GameObject go =  app.assetSystem.LoadGameObject("Prefabs/Weaps/"+name);
        if(go != null)
        {
            go =  Instantiate<GameObject>(go,weapParent);
            weapon = go;
            // Placed at the parent's origin. Rotation and scale keep the prefab's own local values
            // under weapParent.
            weapon.transform.localPosition = Vector3.zero;
        }else
        {
            throw new Exception(string.Format("weapon Prefabs/Weaps/{0} is not exits",name));
        }
    }



    [ContextMenu("Add001")]
    void Add001()
    {
        DestroyAddWeapon("001");
    }

    [ContextMenu("Add002")]
    void Add002()
    {
        DestroyAddWeapon("002");
    }
}
