// Stand-in for OneSignal's OSNotificationOpenedResult: the opened notification handed to the game's handler (the game reads nothing from it).
public class OSNotificationOpenedResult
{
}
