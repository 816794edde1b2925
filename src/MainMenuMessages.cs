/// <summary>
/// Groups empty marker message types for the main menu panels, plus two with data: UpgradeMessage
/// carries an index and LevelMessage a land and level.
/// </summary>
public class MainMenuMessages 
{
	public class UpgradeMessage 
	{
		public int index;
	}

    public class HomePanelMessage
    {

    }

    public class UpgradePanelMessage
    {

    }
    public class ShopPanelMessage
    {

    }
    public class MapPanelMessage
    {

    }
    public class CreditsPanelMessage
    {

    }
    public class MissionPanelMessage
    {

    }
    public class BoxesPanelMessage
    {

    }
    public class LevelMessage {
        public int land;
        public int level;
    }
	
}
