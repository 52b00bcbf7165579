/// <summary>
/// The rolling hot dog's bridge to the Android activity; XCameraFollow adds it to the camera.
/// </summary>
public class Service_hotDog : Service_pelvetec
{
}
