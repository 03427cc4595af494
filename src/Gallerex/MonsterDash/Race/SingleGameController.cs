/*
 * Keeps one eagerly created SingleGameController behind a private constructor, so Instace returns
 * the same object on every call.
 */
namespace Gallerex.MonsterDash.Race
{
    /// <summary>
    /// シングルレースのコントローラ (GameController.Mode.Single で接続する)
    /// </summary>
    public class SingleGameController : BaseGameController
    {
        private static readonly SingleGameController instance = new SingleGameController();

        private SingleGameController()
        {
        }

        public static SingleGameController Instace
        {
            get { return instance; }
        }
    }
}
