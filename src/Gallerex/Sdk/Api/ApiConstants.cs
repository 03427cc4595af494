/*
 * Holds the shared API settings as constants: a default timeout value and the header key strings
 * that identify language, platform, user, app version, player, session and token.
 */
namespace Gallerex.Sdk.Api
{
    public sealed class ApiConstants
    {
        public const float DEFAULT_TIMEOUT = 10.0f; // デフォルトのタイムアウト値

        public const string HEADER_KEY_LANGUAGE_CODE = "language-code";
        public const string HEADER_KEY_PRATFORM = "platform";
        public const string HEADER_KEY_UID = "uid";
        public const string HEADER_KEY_APP_VERSION = "app-version";
        public const string HEADER_KEY_APP_PLAYER_ID = "player-id";
        public const string HEADER_KEY_SESSION_ID = "session-id";
        public const string HEADER_KEY_TOKEN = "token";
    }
}
