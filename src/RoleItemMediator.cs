/*
 * Drives one role's scene object from its battle entity's components. DoInit indexes the model's
 * child parts by name. Setting roleEntity fetches the entity's components, registers handlers on
 * them and picks the body, head and weapon to show. The handlers then copy position, facing,
 * animation, speed, rotation, sound and death state onto the transform, animator and collider.
 * DoStop removes the same handlers and hides the model so another entity can reuse the object.
 * Update feeds the muzzle position back to the model component each frame, and several
 * context-menu actions change the entity's values from the editor.
 */
using UnityEngine;
using PureMVC.Patterns.Mediator;
using PureMVC.Interfaces;
using RSG;
using System.Collections.Generic;
using System;

public class RoleItemMediator : BaseMediator
{
    public Transform ModelParent;

    public Transform arrow;
    public Rigidbody Body;
    public Animator hero;
    private GameObject currentWeapon;
    private GameObject currentBody;
    private GameObject currentHead;
    /// <summary>
    /// Child named "bulletPos" under the current weapon. While set, Update copies its world
    /// position into modelComponent.rightGunPos. It is null after DoStop or when the weapon has no
    /// such child.
    /// </summary>
    protected Transform bulletPos;
    public AudioSource audioSource;
    protected BattleData battleData;
    /// <summary>
    /// Resized in the roleEntity setter when the entity is the boss. OnDead toggles the
    /// CapsuleCollider found by GetComponent.
    /// </summary>
    [SerializeField]
    private CapsuleCollider capsuleCollider;
    //操作组件
    protected MoveComponent moveComponent;
    protected HeroModelComponent modelComponent;
    protected MotionComponent motionComponent;
    protected RoleStatusComponent statusComponent;
    protected SoundComponent soundComponent;
    //操作实体
    [SerializeField]
    protected BattleEntity _roleEntity;

    /// <summary>
    /// Part lookups filled by DoInit and read by RefreshHeroModel. Keys are the child GameObject
    /// names, and a repeated name keeps the last child found.
    /// </summary>
    public Dictionary<string, Transform> weaponByName = new Dictionary<string, Transform>();
    public Dictionary<string, Transform> bodiesByName = new Dictionary<string, Transform>();
    public Dictionary<string, Transform> headsByName = new Dictionary<string, Transform>();


    private IIndicateInfo[] IIndicateInfos;

    private FrontSectorInfo frontSectorInfo = new FrontSectorInfo();

    static int[] angles = new int[] {-5,5,0};

    private RaycastHit hit;
    private Ray ray;

    private int mask;

    public override IPromise DoInit()
    {
        battleData = (BattleData)stageData;
        mask = LayerMask.NameToLayer("Barrier");
        // A pooled item comes back with its model hidden by DoStop.
        hero.gameObject.SetActive(true);
        // Child names containing "Body" or "Head" become the lookup keys for roleConfig.Body and
        // roleConfig.Head; a pooled item's second init finds the same keys again.
        for (int i = 0; i < hero.transform.childCount; i++)
        {
            GameObject go = hero.transform.GetChild(i).gameObject;
            string name = go.name;
            if(name.IndexOf("Body")>=0)
            {
                bodiesByName[name] = go.transform;
            }else if(name.IndexOf("Head")>=0)
            {
                headsByName[name] = go.transform;
            }
        }

        // Every direct child of this prop bone counts as a weapon, keyed by its name. If the bone
        // path is missing, weaponByName stays empty and the weapon lookup in RefreshHeroModel
        // throws.
        var prop = hero.transform.Find("Bip001/Bip001 Prop1");
        if(prop != null)
        {
            for (int i = 0; i < prop.childCount; i++)
            {
                GameObject go = prop.GetChild(i).gameObject;
                string name = go.name;
                weaponByName[name] = go.transform;
            }
        }

        return base.DoInit();
    }

    public override IPromise DoStart()
    {
        return base.DoStart();
    }

    public override IPromise DoStop()
    {
        // Each unregist must match a regist in the roleEntity setter.
        moveComponent.unregist("pos-change",OnPosChange);
        moveComponent.unregist("direction-change",OnDirectionChange);
        moveComponent.unregist("show-range",OnShowRange);
        motionComponent.unregist(MotionComponent.MOTION_CHANGE,OnMotionChange);
        motionComponent.unregist(MotionComponent.MOTION_SPEED_CHANGE,OnMotionSpeedChange);
        modelComponent.unregist("quaternion-change",OnModelQuaternionChange);
        soundComponent.unregist(SoundComponent.PLAY_SOUND,OnSoundPlay);
        statusComponent.unregist("isDead-change", OnDead);
        // The item goes back to the pool, so its model is hidden, not destroyed.
        hero.gameObject.SetActive(false);
        bulletPos = null;
        return base.DoStop();
    }

    /// <summary>
    /// Setting this binds the item to an entity. battleData and the part lookups must already be
    /// filled by DoInit. The setter does not remove handlers from a previous entity, so DoStop has
    /// to run before the item is bound again.
    /// </summary>
    public BattleEntity roleEntity{
        get{ return _roleEntity;}
        set {
            _roleEntity = value;
            modelComponent = _roleEntity.GetComponent<HeroModelComponent>();
            moveComponent = _roleEntity.GetComponent<MoveComponent>();
            motionComponent = _roleEntity.GetComponent<MotionComponent>();
            soundComponent = _roleEntity.GetComponent<SoundComponent>();
            statusComponent = _roleEntity.GetComponent<RoleStatusComponent>();
            moveComponent.regist("pos-change",OnPosChange);
            moveComponent.regist("direction-change",OnDirectionChange);
            moveComponent.regist("show-range",OnShowRange);
            motionComponent.regist(MotionComponent.MOTION_CHANGE,OnMotionChange);
            motionComponent.regist(MotionComponent.MOTION_SPEED_CHANGE,OnMotionSpeedChange);
            modelComponent.regist("quaternion-change",OnModelQuaternionChange);
            statusComponent.regist("isDead-change", OnDead);
            soundComponent.regist(SoundComponent.PLAY_SOUND,OnSoundPlay);

            // Only the player's item carries the audio listener, so 3D sounds are heard from the
            // player instead of the camera; a reused item keeps one listener, on for the player only.
            AudioListener listener = gameObject.GetComponent<AudioListener>();
            if(_roleEntity == battleData.playerInfo && listener == null)
            {
                listener = gameObject.AddComponent<AudioListener>();
            }
            if(listener != null)
            {
                listener.enabled = _roleEntity == battleData.playerInfo;
                // The camera's listener is turned off while this one is on, so only one of the two
                // listens. This line requires Camera.main to carry an AudioListener.
                Camera.main.gameObject.GetComponent<AudioListener>().enabled = !listener.enabled;
            }

            // The boss gets a taller, wider capsule. For other entities the setter leaves the
            // collider as it is.
            if(this.roleEntity == battleData.bossInfo)
            {
                capsuleCollider.center = new Vector3(0f,2.17f,0f);
                capsuleCollider.radius = 2f;
                capsuleCollider.height = 7.92f;
            }


            RefreshHeroModel();

        }
    }

    private void OnShowRange(object[] obj)
    {
        IIndicateInfos = (IIndicateInfo[])obj;
    }

    void FindRayEntity()
    {
        for (int i = 0; i < angles.Length; i++)
        {
            RaycastHit rayHit;
            var dir = Quaternion.AngleAxis(angles[i],Vector3.up)*moveComponent.forward;
            if(Physics.Raycast(moveComponent.pos,dir,out rayHit,10))
            {
                Gizmos.DrawLine(moveComponent.pos,rayHit.point);
            }
        }
    }

    void OnDrawGizmos()
    {
    }

    /// <summary>
    /// Virtual so the boss item can replace the part switching. The base version also resets the
    /// model's local transform, picks the weapon by weaponConfig.Res and replays the current
    /// motion.
    /// </summary>
    protected virtual void RefreshHeroModel()
    {

        // Throws KeyNotFoundException when the config names a part the model lacks. The body and
        // head shown for an earlier entity are hidden first, so a reused item shows only one.
        if(currentBody != null)
        {
            currentBody.SetActive(false);
            currentHead.SetActive(false);
        }
        currentBody = bodiesByName[_roleEntity.roleConfig.Body].gameObject;
       currentHead = headsByName[_roleEntity.roleConfig.Head].gameObject;
       currentBody.SetActive(true);
       currentHead.SetActive(true);

       // Resets the model under its parent so a reused item starts from the parent's pose. After
       // this, rotation comes only from ModelParent through OnModelQuaternionChange.
       hero.transform.localPosition = Vector3.zero;
       hero.transform.localEulerAngles = Vector3.zero;
       hero.transform.localScale = Vector3.one;

       if(currentWeapon != null)
       {
           currentWeapon.SetActive(false);
       }

       currentWeapon = weaponByName[modelComponent.weaponConfig.Res].gameObject;

       currentWeapon.SetActive(true);

       // MotionType is taken from the weapon config. Stand is triggered here, and OnMotionChange
       // then sets the entity's current motion on top of it.
       hero.SetInteger("MotionType",modelComponent.weaponConfig.MotionType);
       hero.SetTrigger(MotionState.Stand.ToString());

       // Find with a plain name searches only the weapon's direct children, so a deeper bulletPos
       // leaves this null and Update stops writing rightGunPos.
       bulletPos = currentWeapon.transform.Find("bulletPos");
       // Called directly with null because the handler reads motionComponent, not its arguments.
       OnMotionChange(null);

  }

    private void OnPosChange(params object[] args)
    {
        transform.position = moveComponent.pos;
    }

    /// <summary>
    /// Runs every frame, so rightGunPos follows the weapon bone as it animates, not only when
    /// events fire.
    /// </summary>
    void Update()
    {
        if(bulletPos != null)
        {
            modelComponent.rightGunPos = bulletPos.position;
        }
    }

    private void OnDirectionChange(params object[] args)
    {
        // Facing is copied only when moveComponent.IsChangeDirection is true. Otherwise the event
        // leaves the transform and the arrow as they are.
        if( moveComponent.IsChangeDirection)
        {
            transform.forward = moveComponent.forward;
            arrow.forward = moveComponent.forward;
        }
    }

    /// <summary>
    /// Every trigger except None and the current motion is reset before the current one is set, so
    /// a trigger queued by an earlier motion cannot fire after the switch. For example, moving from
    /// Stand to another state X resets Stand and the rest, then sets X.
    /// </summary>
    private void OnMotionChange(params object[] args)
    {

        foreach (var item in Enum.GetValues(typeof(MotionState)))
        {
            if((MotionState)item != motionComponent.motion && (MotionState)item != MotionState.None)
            {
                hero.ResetTrigger(item.ToString());
            }
        }
        hero.SetTrigger(motionComponent.motion.ToString());
    }

    private void OnMotionSpeedChange(params object[] obj)
    {
        // Scales the playback speed of the whole animator, not of a single state.
        hero.speed = motionComponent.motionSpeed;
    }

    private void OnModelQuaternionChange(params object[] obj)
    {
        // modelComponent.quaternion is applied as Euler angles in degrees to ModelParent, which
        // the model sits under.
        ModelParent.localEulerAngles = modelComponent.quaternion;
    }

    private void OnSoundPlay(params object[] obj)
    {
        // The first argument is taken as a clip id. The as-cast yields null for a non-string
        // argument.
        string id = obj[0] as string;
        audioSource.PlayOneShot(app.audioSystem.GetClipById(id));
    }

    private void OnDead(params object[] obj)
    {
        // The collider stays off while the entity is dead and comes back on when isDead clears.
        GetComponent<CapsuleCollider>().enabled = !statusComponent.isDead;
    }

    [ContextMenu("sound")]
    void sound()
    {
        audioSource.Play();
    }

    [ContextMenu("rota")]
    void rota()
    {
        // Editor test that spins the model 1440 degrees, four full turns, about y with a duration
        // of 10.
        HeroModelRotationAction action = new HeroModelRotationAction(_roleEntity,1440,ModelRotationType.y);
        action.duration = 10;
        _roleEntity.AddAction(action);
    }

    [ContextMenu("刷新属性")]
    public void RefreshAttribute()
    {
        AttributeUtils.RefreshSingleAttribute(_roleEntity);
    }

    [ContextMenu("加血")]
    public void addHP()
    {
        // Editor test: raises the level of the skill with config id 10007 to 20000, then sets hp
        // to the maximum and commits it.
        _roleEntity.GetComponent<SkillComponent>().GetSkillByConfigId("10007").level = 20000;
        _roleEntity.GetComponent<CurrentAttributeComponent>().hp = _roleEntity.GetComponent<AttributeComponent>().maxHpValue;
        _roleEntity.GetComponent<CurrentAttributeComponent>().commit();
    }

    [ContextMenu("血量为1")]
    public void HPToOne()
    {
        _roleEntity.GetComponent<CurrentAttributeComponent>().hp = 1;
        // The write is followed by commit, the same pattern addHP uses.
        _roleEntity.GetComponent<CurrentAttributeComponent>().commit();
    }

    [ContextMenu("减cd")]
    public void CDTo0()
    {

        List<SkillInfo> skills =  _roleEntity.GetComponent<SkillComponent>().skills;
        for (int i = 0; i < skills.Count; i++)
        {
            // Writes into each skill's config object rather than the skill itself, setting its CD
            // to 0.1.
            skills[i].skillConfig.CD = 0.1f;
        }
    }
}
