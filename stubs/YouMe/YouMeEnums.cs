// Stands in for the YouMe voice SDK's enums (YouMe namespace): only the members the game names or the stand-in answers with.
namespace YouMe
{
    public enum YouMeErrorCode
    {
        YOUME_SUCCESS = 0,
        YOUME_ERROR_INVALID_PARAM = -2,
        YOUME_ERROR_WRONG_STATE = -3,
        YOUME_ERROR_NOT_INIT = -4,
        YOUME_ERROR_FILE_NOT_EXIST = -9,
    }

    public enum YouMeEvent
    {
        YOUME_EVENT_INIT_OK = 0,
        YOUME_EVENT_INIT_FAILED = 1,
        YOUME_EVENT_JOIN_OK = 2,
        YOUME_EVENT_JOIN_FAILED = 3,
        YOUME_EVENT_LEAVED_ONE = 4,
        YOUME_EVENT_LEAVED_ALL = 5,
        YOUME_EVENT_REC_PERMISSION_STATUS = 6,
        YOUME_EVENT_RECONNECTING = 7,
        YOUME_EVENT_RECONNECTED = 8,
        YOUME_EVENT_OTHERS_MIC_OFF = 9,
        YOUME_EVENT_OTHERS_MIC_ON = 10,
        YOUME_EVENT_OTHERS_SPEAKER_ON = 11,
        YOUME_EVENT_OTHERS_SPEAKER_OFF = 12,
        YOUME_EVENT_OTHERS_VOICE_ON = 13,
        YOUME_EVENT_OTHERS_VOICE_OFF = 14,
        YOUME_EVENT_MY_MIC_LEVEL = 15,
        YOUME_EVENT_MIC_CTR_ON = 16,
        YOUME_EVENT_MIC_CTR_OFF = 17,
        YOUME_EVENT_SPEAKER_CTR_ON = 18,
        YOUME_EVENT_SPEAKER_CTR_OFF = 19,
        YOUME_EVENT_LISTEN_OTHER_ON = 20,
        YOUME_EVENT_LISTEN_OTHER_OFF = 21,
        YOUME_EVENT_BGM_STOPPED = 22,
        YOUME_EVENT_BGM_FAILED = 23,
    }

    /// <summary>
    /// This enum is empty here, so a region can only be a cast number such as
    /// (YOUME_RTC_SERVER_REGION)0. The SDK's enum names its regions.
    /// </summary>
    public enum YOUME_RTC_SERVER_REGION
    {
    }

    public enum YouMeUserRole
    {
    }
}
