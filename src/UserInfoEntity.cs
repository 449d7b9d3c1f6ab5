/// <summary>
/// A Facebook user as the game keeps it.
/// </summary>
public class UserInfoEntity
{
    public class Param
    {
        public string UserId;
        public string UrlAvatar;
        public string Name;
        public string FirstName;
        public bool IsMe;
    }
}
