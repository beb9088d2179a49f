using BelveNex.Core;
using CommonR = BelveNex.Resources.Plugins.Common.R;
using NetworkR = BelveNex.Resources.Plugins.Network.R;

namespace BelveNex.Plugins.Network.Actions
{
    public enum ProxyType
    {
        [EnumMarkup(ResourceClass = typeof(CommonR), LabelResource = "EnumLabelProxyDefault", Parameter = "default")]
        Default = 0,
        [EnumMarkup(ResourceClass = typeof(CommonR), LabelResource = "EnumLabelProxyNone", Parameter = "none")]
        None = 1,
        [EnumMarkup(ResourceClass = typeof(CommonR), LabelResource = "EnumLabelProxySocks4", Parameter = "socks4")]
        Socks4 = 2,
        [EnumMarkup(ResourceClass = typeof(CommonR), LabelResource = "EnumLabelProxySocks4a", Parameter = "socks4a")]
        Socks4a = 3,
        [EnumMarkup(ResourceClass = typeof(CommonR), LabelResource = "EnumLabelProxySocks5", Parameter = "socks5")]
        Socks5 = 4,
        [EnumMarkup(ResourceClass = typeof(CommonR), LabelResource = "EnumLabelProxyHttp", Parameter = "http")]
        Http = 5,
    }

    public enum PutType
    {
        [EnumMarkup(ResourceClass = typeof(NetworkR), Parameter = "text")]
        Text = 0,
        [EnumMarkup(ResourceClass = typeof(NetworkR), Parameter = "file")]
        File = 1,
    }

    public enum SSLVersion
    {
        SSL2 = 1,
        SSL3 = 2,
        TLS1 = 4,
        TLS11 = 8,
        TLS12 = 16,
    }

    public enum SearchParams
    {
        type = 0,
        q = 1,
        fields = 2,
        center = 3,
        distance = 4,
        place = 5,
        since = 6,
        until = 7,
        limit = 8,
    }

    public enum SearchTypes
    {
        [EnumMarkup(ResourceClass = typeof(NetworkR), Parameter = "post")]
        Post = 0,
        [EnumMarkup(ResourceClass = typeof(NetworkR), Parameter = "wall")]
        Wall = 1,
        [EnumMarkup(ResourceClass = typeof(NetworkR), Parameter = "user")]
        User = 2,
        [EnumMarkup(ResourceClass = typeof(NetworkR), Parameter = "page")]
        Page = 3,
        [EnumMarkup(ResourceClass = typeof(NetworkR), Parameter = "event")]
        Event = 4,
        [EnumMarkup(ResourceClass = typeof(NetworkR), Parameter = "group")]
        Group = 5,
        [EnumMarkup(ResourceClass = typeof(NetworkR), Parameter = "place")]
        Place = 6,
        [EnumMarkup(ResourceClass = typeof(NetworkR), Parameter = "checkin")]
        Checkin = 7,
        [EnumMarkup(ResourceClass = typeof(NetworkR), Parameter = "location")]
        Location = 8,
        [EnumMarkup(ResourceClass = typeof(NetworkR), Parameter = "news")]
        News = 9,
    }

    public enum SendIMError
    {
        ToAccountUnknow = 28051,
        SendIMFailed = 28052,
        PortMustAllowed = 28057,
    }

    public enum SlimProxyType
    {
        [EnumMarkup(ResourceClass = typeof(CommonR), LabelResource = "EnumLabelProxyDefault", Parameter = "default")]
        Default = 0,
        [EnumMarkup(ResourceClass = typeof(CommonR), LabelResource = "EnumLabelProxyNone", Parameter = "none")]
        None = 1,
        [EnumMarkup(ResourceClass = typeof(CommonR), LabelResource = "EnumLabelProxyHttp", Parameter = "http")]
        Http = 2,
    }

    public enum StatusTypes
    {
        [EnumMarkup(ResourceClass = typeof(NetworkR), Parameter = "current")]
        Current = 0,
        [EnumMarkup(ResourceClass = typeof(NetworkR), Parameter = "specific")]
        Specific = 1,
    }

    public enum StoriesRelated
    {
        [EnumMarkup(ResourceClass = typeof(NetworkR), Parameter = "page_stories")]
        page_stories = 0,
        [EnumMarkup(ResourceClass = typeof(NetworkR), Parameter = "page_storytellers")]
        page_storytellers = 1,
        [EnumMarkup(ResourceClass = typeof(NetworkR), Parameter = "page_stories_by_story_type")]
        page_stories_by_story_type = 2,
        [EnumMarkup(ResourceClass = typeof(NetworkR), Parameter = "page_storytellers_by_story_type")]
        page_storytellers_by_story_type = 3,
        [EnumMarkup(ResourceClass = typeof(NetworkR), Parameter = "page_storytellers_by_age_gender")]
        page_storytellers_by_age_gender = 4,
        [EnumMarkup(ResourceClass = typeof(NetworkR), Parameter = "page_storytellers_by_country")]
        page_storytellers_by_country = 5,
        [EnumMarkup(ResourceClass = typeof(NetworkR), Parameter = "page_storytellers_by_locale")]
        page_storytellers_by_locale = 6,
    }

    public enum TimePeriods
    {
        [EnumMarkup(ResourceClass = typeof(NetworkR), Parameter = "day")]
        Day = 0,
        [EnumMarkup(ResourceClass = typeof(NetworkR), Parameter = "week")]
        Week = 1,
        [EnumMarkup(ResourceClass = typeof(NetworkR), Parameter = "month")]
        days_28 = 2,
        [EnumMarkup(ResourceClass = typeof(NetworkR), Parameter = "life_time")]
        Lifetime = 3,
        [EnumMarkup(ResourceClass = typeof(NetworkR), Parameter = "every_period")]
        All = 4,
    }

    public enum TimeUnit
    {
        [EnumMarkup(ResourceClass = typeof(NetworkR), Parameter = "seconds")]
        Seconds = 0,
        [EnumMarkup(ResourceClass = typeof(NetworkR), Parameter = "minutes")]
        Minutes = 1,
    }

    public enum TimelineType
    {
        [EnumMarkup(ResourceClass = typeof(NetworkR), Parameter = "home")]
        Home = 0,
        [EnumMarkup(ResourceClass = typeof(NetworkR), Parameter = "user")]
        User = 1,
    }

    public enum TwitterErrors
    {
        TwitterFailed = 28052,
        UnauthorizedAccess = 28035,
        StatusNotFound = 28053,
        UserNotFound = 28056,
        DeprecatedFound = 28057,
    }

    public enum UserScopes
    {
        [EnumMarkup(ResourceClass = typeof(NetworkR), Parameter = "me")]
        Me = 0,
        [EnumMarkup(ResourceClass = typeof(NetworkR), Parameter = "friend")]
        Friend = 1,
    }

    public enum UsersRelated
    {
        [EnumMarkup(ResourceClass = typeof(NetworkR), Parameter = "application_active_users")]
        application_active_users = 0,
        [EnumMarkup(ResourceClass = typeof(NetworkR), Parameter = "application_active_users_locale")]
        application_active_users_locale = 1,
        [EnumMarkup(ResourceClass = typeof(NetworkR), Parameter = "application_active_users_city")]
        application_active_users_city = 2,
        [EnumMarkup(ResourceClass = typeof(NetworkR), Parameter = "application_active_users_country")]
        application_active_users_country = 3,
        [EnumMarkup(ResourceClass = typeof(NetworkR), Parameter = "application_active_users_gender")]
        application_active_users_gender = 4,
        [EnumMarkup(ResourceClass = typeof(NetworkR), Parameter = "application_active_users_age")]
        application_active_users_age = 5,
        [EnumMarkup(ResourceClass = typeof(NetworkR), Parameter = "application_active_users_gender_age")]
        application_active_users_gender_age = 6,
        [EnumMarkup(ResourceClass = typeof(NetworkR), Parameter = "application_installed_users_locale")]
        application_installed_users_locale = 7,
        [EnumMarkup(ResourceClass = typeof(NetworkR), Parameter = "application_installed_users_city")]
        application_installed_users_city = 8,
        [EnumMarkup(ResourceClass = typeof(NetworkR), Parameter = "application_installed_users_country")]
        application_installed_users_country = 9,
        [EnumMarkup(ResourceClass = typeof(NetworkR), Parameter = "application_installed_users_gender")]
        application_installed_users_gender = 10,
        [EnumMarkup(ResourceClass = typeof(NetworkR), Parameter = "application_installed_users_age")]
        application_installed_users_age = 11,
        [EnumMarkup(ResourceClass = typeof(NetworkR), Parameter = "application_block_adds")]
        application_block_adds = 12,
    }

    public enum ViewsRelated
    {
        [EnumMarkup(ResourceClass = typeof(NetworkR), Parameter = "page_views")]
        page_views = 0,
        [EnumMarkup(ResourceClass = typeof(NetworkR), Parameter = "page_views_login")]
        page_views_login = 1,
        [EnumMarkup(ResourceClass = typeof(NetworkR), Parameter = "page_views_logout")]
        page_views_logout = 2,
        [EnumMarkup(ResourceClass = typeof(NetworkR), Parameter = "page_views_external_referrals")]
        page_views_external_referrals = 3,
    }
}
