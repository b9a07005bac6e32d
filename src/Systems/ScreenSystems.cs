// Screens whose views are not in this fragment: adding one to the stage is the whole job here.
public class ShopSystem : BaseSystem { }
public class SettingSystem : BaseSystem { }
public class TaskSystem : BaseSystem { }
public class SignSystem : BaseSystem { }
public class DanRewardSystem : BaseSystem { }
public class DialSystem : BaseSystem { }
public class NewbieEquipSystem : BaseSystem { }
public class WeaponSkinSystem : BaseSystem { }
public class RankSystem : BaseSystem { }
public class BuyCoinSystem : BaseSystem { }
public class BuyDiamondSystem : BaseSystem { }
public class BossTicketSystem : BaseSystem { }
public class DownloadGameSystem : BaseSystem { }
public class BattleModelSystem : BaseSystem { }
public class SaleSystem : BaseSystem { }
