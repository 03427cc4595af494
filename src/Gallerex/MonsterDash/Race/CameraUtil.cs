namespace Gallerex.MonsterDash.Race
{
    /// <summary>
    /// カメラユーティリティ
    /// </summary>
    public class CameraUtil
    {
    }
}
