/*
 * Unity entry object owning every system and the app data. Awake constructs them; Start loads
 * config, then app data, runs one command and enters the lobby stage. Update feeds the frame time
 * to updateSystem.
 */
using UnityEngine;

public class GameApp : MonoBehaviour
{
    public AppData appData;
    public ConfigData configData;
    public TouchSystem touchSystem;
    public AssetSystem assetSystem;
    public LayerSystem layerSystem;
    public PlatformSystem platformSystem;
    public CpsSystem cpsSystem;
    public AdSystem adSystem;
    public TipsSystem tipsSystem;
    public LocalStorageSystem localStorageSystem;
    public UpdateSystem updateSystem;
    public TransitionSystem transitionSystem;
    public AudioSystem audioSystem;

    public Stage Stage { get; private set; }

    void Awake()
    {
        touchSystem = new TouchSystem();
        assetSystem = new AssetSystem();
        layerSystem = new LayerSystem();
        platformSystem = new PlatformSystem();
        cpsSystem = new CpsSystem();
        adSystem = new AdSystem(this);
        tipsSystem = new TipsSystem();
        localStorageSystem = new LocalStorageSystem();
        updateSystem = new UpdateSystem();
        transitionSystem = new TransitionSystem();
        audioSystem = new AudioSystem();
        appData = new AppData();
        configData = new ConfigData();
    }

    void Start()
    {
        // Config loads first, so it is already filled when appData.Load and the first command run.
        configData.Load();
        appData.Load(this);
        new GetLevelRewardCmd(this).Send();
        RunWithStage(new LobbyStage(), new IData[0]);
    }

    void Update()
    {
        updateSystem.Update(Time.deltaTime);
    }

    public void RunWithStage(Stage stage, IData[] datas)
    {
        // The current stage is stopped before the new one replaces it; the first call finds none.
        if (Stage != null)
        {
            Stage.DoStop();
        }
        Stage = stage;
        stage.app = this;
        // Only the first data entry is used; an empty array leaves stageData null.
        stage.stageData = datas.Length > 0 ? datas[0] : null;
        stage.DoStart();
    }
}
