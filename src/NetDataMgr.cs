/// <summary>
/// Process-wide singletons hold the player's gsn, a UserInfo with its own gsn, and a tables-loaded
/// flag.
/// </summary>
public class NetDataMgr
{
    public static readonly NetDataMgr Instance = new NetDataMgr();

    public string MyGsn_;
    public UserInfo MyUserInfo_ = new UserInfo();
}

public class UserInfo
{
    public string gsn_;
}

public class TableDataMgr
{
    public static readonly TableDataMgr Instance = new TableDataMgr();

    public bool isLoadComplete;
}
