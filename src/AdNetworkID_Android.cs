// This game's Heyzap publisher id is not known here: a placeholder.
public class AdNetworkID_Android {
	public const string HEYZAP_PUBLISHER_ID = "HEYZAP_PUBLISHER_ID";
}
