// Stand-in for the Android half of the Play Games plug-in, which only has to be switched on at boot.
public class SocialManagerAndroid : Service<SocialManagerAndroid>
{
}
