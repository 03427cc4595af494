/*
 * Exposes one eagerly created MultiGameController through Instace. The private constructor stops
 * other code from creating more instances.
 */
namespace Gallerex.MonsterDash.Race
{
    /// <summary>
    /// マルチ・パーティレースのコントローラ (GameController.Mode.Multi で接続する)
    /// </summary>
    public class MultiGameController : BaseGameController
    {
        private static readonly MultiGameController instance = new MultiGameController();

        private MultiGameController()
        {
        }

        public static MultiGameController Instace
        {
            get { return instance; }
        }
    }
}
