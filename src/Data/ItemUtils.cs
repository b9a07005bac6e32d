/// <summary>
/// Builds a level-1 ItemInfo with quality and fight copied from its config, adds it to itemData,
/// which queues item-change, and returns it.
/// </summary>
public static class ItemUtils
{
    public static ItemInfo CreateItem(GameApp app, int configId, int count)
    {
        ItemConfig config = app.configData.itemConfig[configId];
        ItemInfo item = new ItemInfo();
        item.config = config;
        item.count = count;
        item.quality = config.Quality;
        item.fight = config.Fight;
        item.level = 1;
        app.appData.itemData.AddItem(item);
        return item;
    }
}
