/*
 * Declares enums of fixed integer codes: activity results, months, banner sizes, in-app
 * resolutions, achievement, leaderboard and connection options, request types, log levels and
 * status codes. Nothing here reads or converts them, so a caller casting raw integers must match
 * these exact values.
 */
using UnityEngine;

public enum AdroidActivityResultCodes
{
    /// <summary>
    /// RESULT_OK is -1 and RESULT_CANCELED is 0, the same integers Android's Activity uses, so a
    /// raw result code can be cast straight to this enum.
    /// </summary>
    RESULT_OK = (-1),
    RESULT_CANCELED = 0,
    RESULT_FIRST_USER = 1,
}

public enum AndroidMonth
{
    /// <summary>
    /// JANUARY starts at 0 and each later month counts up by one, so DECEMBER is 11, matching
    /// zero-based month numbering such as java.util.Calendar's.
    /// </summary>
    JANUARY = 0,
    FEBRUARY,
    MARCH,
    APRIL,
    MAY,
    JUNE,
    JULY,
    AUGUST,
    SEPTEMBER,
    OCTOBER,
    NOVEMBER,
    DECEMBER,
}

public enum GADBannerSize
{
    BANNER = 1,
    SMART_BANNER = 2,
    FULL_BANNER = 3,
    LEADERBOARD = 4,
    MEDIUM_RECTANGLE = 5

}

public enum GADInAppResolution
{
    RESOLUTION_SUCCESS = 0,
    RESOLUTION_FAILURE,
    RESOLUTION_INVALID_PRODUCT,
    RESOLUTION_CANCELLED
}

public enum GPAchievementState
{
    STATE_UNLOCKED = 0,
    STATE_REVEALED = 1,
    STATE_HIDDEN = 2
}

public enum GPAchievementType
{
    TYPE_STANDARD = 0,
    TYPE_INCREMENTAL = 1
}

public enum GPBoardTimeSpan
{
    /// <summary>
    /// Listed in reverse order but with explicit values, so TODAY is 0, WEEK 1 and ALL_TIME 2.
    /// </summary>
    ALL_TIME = 2,
    WEEK = 1,
    TODAY = 0
}

public enum GPCollectionType
{
    GLOBAL = 0,
    FRIENDS
}

public enum GPConnectionState
{
    STATE_UNCONFIGURED = 0,
    STATE_DISCONNECTED,
    STATE_CONNECTING,
    STATE_CONNECTED
}

public enum GPGameRequestType
{
    TYPE_GIFT = 1,
    TYPE_WISH = 2
}

public enum GPLogLevel
{
    VERBOSE = 0,
    INFO,
    WARNING,
    ERROR
}

public enum GP_AppStateStatusCodes
{
    STATUS_OK = 0,
    STATUS_INTERNAL_ERROR = 1,
    STATUS_CLIENT_RECONNECT_REQUIRED = 2,
    STATUS_NETWORK_ERROR_STALE_DATA = 3,
    STATUS_NETWORK_ERROR_NO_DATA = 4,
    STATUS_NETWORK_ERROR_OPERATION_DEFERRED = 5,
    STATUS_NETWORK_ERROR_OPERATION_FAILED = 6,
    STATUS_DEVELOPER_ERROR = 7,
    /// <summary>
    /// The jumps from 7 to 14 and from 15 to 2000 are fixed values, not auto-numbered.
    /// </summary>
    STATUS_INTERRUPTED = 14,
    STATUS_TIMEOUT = 15,
    STATUS_WRITE_OUT_OF_DATE_VERSION = 2000,
    STATUS_WRITE_SIZE_EXCEEDED = 2001,
    STATUS_STATE_KEY_NOT_FOUND = 2002,
    STATUS_STATE_KEY_LIMIT_EXCEEDED = 2003
}

public enum GP_GamesActivityResultCodes
{
    RESULT_OK = (-1),
    RESULT_CANCELED = 0,
    RESULT_FIRST_USER = 1,
    /// <summary>
    /// Members after RESULT_RECONNECT_REQUIRED number themselves upward from 10001, so
    /// RESULT_INVALID_ROOM is 10008; inserting a member here shifts every value after it.
    /// </summary>
    RESULT_RECONNECT_REQUIRED = 10001,
    RESULT_SIGN_IN_FAILED,
    RESULT_LICENSE_FAILED,
    RESULT_APP_MISCONFIGURED,
    RESULT_LEFT_ROOM,
    RESULT_NETWORK_FAILURE,
    RESULT_SEND_REQUEST_FAILED,
    RESULT_INVALID_ROOM
}
