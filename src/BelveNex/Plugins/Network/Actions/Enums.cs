/*
 * Declares the enumerations that the network plugin's actions share. They cover option lists for
 * HTTP, AS2, proxy, encryption, messaging and social-media settings, names of insight metrics, and
 * sets of numeric error codes. Option enums mostly tag each member with an EnumMarkup attribute
 * that names a resource class and a Parameter string, and some also name a LabelResource; error
 * enums carry explicit integer codes instead. Several enums repeat Parameter strings or codes
 * found in another enum, so casting a value by its integer from one enum to a look-alike enum can
 * land on a different member. The aliases NetworkR and BelveNex.Resources.Plugins.Network.R name
 * the same class, so attributes written either way refer to the same resources.
 */
using System;
using System.Text;
using BelveNex.Resources.Plugins.Network;
using BelveNex.Plugins.Network;
using BelveNex.Core;
using CommonR = BelveNex.Resources.Plugins.Common.R;
using NetworkR = BelveNex.Resources.Plugins.Network.R;

namespace BelveNex.Plugins.Network.Actions
{
    /// <summary>
    /// Enumerations used by the Set HTTP Character Encoding action
    /// </summary>
    public enum EncodingType
    {
        /// <summary>
        /// This enum has no EnumMarkup. Values run from Default = 0 to ASCII = 3, so
        /// default(EncodingType) is Default.
        /// </summary>
        Default,
        Unicode,
        UTF8,
        ASCII
    }

    /// <summary>
    /// Enumeration used the Http Delete/Get actions
    /// </summary>
    public enum HttpVersion
    {
        /// <summary>
        /// HTTP11 is declared first, so it is 0, which is the value an unset HttpVersion field
        /// holds.
        /// </summary>
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "HTTP11")]
        HTTP11,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "HTTP10")]
        HTTP10
    }

    /// <summary>
    /// Errors used by the HTTP actions
    /// </summary>
    public enum HttpError
    {       
        /// <summary>
        /// These are explicit codes, not positions. FileNotExist, FileAlreadyExist, Timeout,
        /// WrongProxySetting and CouldNotConnecttoRemoteServer have the same numbers in AS2Error,
        /// while the general failure differs: HttpFailed is 28034 and AS2Failed is 28033. No member
        /// is 0, so default(HttpError) names no error.
        /// </summary>
        FileNotExist = 28010,
        FileAlreadyExist = 28022,       
        Timeout = 28029,
        WrongProxySetting = 28030,
        CouldNotConnecttoRemoteServer = 28031,
        HttpFailed = 28034
    }

    /// <summary>
    /// Errors used by the PingMachine
    /// </summary>
    public enum PingError
    {
        /// <summary>
        /// Codes 28048 and 28049 sit in the same 28000 range as HttpError and AS2Error, but neither
        /// collides with any code in those enums or in SendIMError or TwitterErrors.
        /// </summary>
        PingMachineError = 28048,
        InvalidHostNameorIP = 28049
    }


    /// <summary>
    /// Connection Types used in the Connect to N/W action
    /// </summary>
    public enum CTNConnTypes
    {
        /// <summary>
        /// Predefined is 0 and Manual is 1. Each Parameter string is the lowercase form of its
        /// member name.
        /// </summary>
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "predefined")]
        Predefined,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "manual")]
        Manual
    }
    
    /// <summary>
    /// Authentication Types
    /// </summary>
    public enum AuthenticationType
    {
        /// <summary>
        /// The Parameter for None is "diable_all", not a lowercase copy of the member name as it is
        /// for Basic, Digest and Ntlm, so anything keyed on the Parameter string sees "diable_all"
        /// for None.
        /// </summary>
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "diable_all")]
        None,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "basic")]
        Basic,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "digest")]
        Digest,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "ntlm")]
        Ntlm      
    }

    /// <summary>
    /// Enumeration used in the AS2 Upload/Download action to indicate content type
    /// </summary>
    public enum AS2ContentTypes
    {
        /// <summary>
        /// Parameter holds the MIME type string itself, for example "application/edi-x12" for
        /// EdiX12. The member names are short forms that differ from it, and OctStream is 0, so it
        /// is the default.
        /// </summary>
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "application/octet-stream")]
        OctStream,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "application/edifact")]
        EdiFact,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "application/edi-x12")]
        EdiX12,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "application/xml")]
        Xml       
    }

    /// <summary>
    /// Enumeration used in the AS2 Upload/Download action  to indicate data encoding type.
    /// </summary>
    public enum AS2DataEncodingTypes
    {
        /// <summary>
        /// This enum shares the Parameter strings Auto, 7Bit, 8Bit and Base64 with
        /// AS2HeaderEncodingTypes but not their positions. Because Binary sits at 3 here, dteBase64
        /// is 4 while hteBase64 is 3, so converting between the two enums by integer yields the
        /// wrong member.
        /// </summary>
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "Auto")]
        dteAuto,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "7Bit")]
        dte7Bit,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "8Bit")]
        dte8Bit,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "Binary")]
        dteBinary,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "Base64")]
        dteBase64
    }

    /// <summary>
    /// Enumeration used in the AS2 Upload/Download action to indicate header encoding type.
    /// </summary>
    public enum AS2HeaderEncodingTypes
    {
        /// <summary>
        /// hteQuotedPrintable is 4, the same integer as dteBase64, and has no counterpart in the
        /// data encoding list. Binary likewise has no counterpart here. Both enums start with Auto
        /// at 0.
        /// </summary>
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "Auto")]
        hteAuto,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "7Bit")]
        hte7Bit,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "8Bit")]
        hte8Bit,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "Base64")]
        hteBase64,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "QuotedPrintable")]
        hteQuotedPrintable        
    }

    /// <summary>
    /// Errors used by the AS2 Upload/Download action
    /// </summary>
    public enum AS2Error
    {
        /// <summary>
        /// The five codes shared with HttpError are identical, so an integer taken from either enum
        /// maps to the same-named member in the other. Only the general failure differs: AS2Failed
        /// is 28033 and HttpFailed is 28034.
        /// </summary>
        FileNotExist = 28010,
        FileAlreadyExist = 28022,
        Timeout = 28029,
        WrongProxySetting = 28030,
        CouldNotConnecttoRemoteServer = 28031,
        AS2Failed = 28033
    }

    /// <summary>
    /// Enumeration used in the Configure CTN action for Encryption Algorithms
    /// </summary>
    public enum EncryptionAlgo
    {
        /// <summary>
        /// The member is TripleDES while its Parameter is "3des", since a C# identifier cannot
        /// begin with a digit. Members run from 0 for TripleDES to 8 for Twofish.
        /// </summary>
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "3des")]
        TripleDES,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "des")]
        DES,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "rc2")]
        RC2,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "rc4")]
        RC4,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "aes")]
        AES,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "blowfish")]
        Blowfish,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "camellia")]
        Camellia,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "serpent")]
        Serpent,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "twofish")]
        Twofish
    }

    /// <summary>
    /// Enumeration used in the Configure CTN action to indicate messenger.
    /// </summary>
    public enum IMServiceType
    {
        /// <summary>
        /// Each member carries a LabelResource key alongside its Parameter string, and the two
        /// differ. For example, GoogleTalk pairs the key EnumLabelGoogleTalk with the Parameter
        /// "google".
        /// </summary>
        [EnumMarkup(LabelResource = "EnumLabelYahooMessenger", ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "yahoo")]
        YahooMessenger,
        [EnumMarkup(LabelResource = "EnumLabelAIM", ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "aim")]
        AIM,
        [EnumMarkup(LabelResource = "EnumLabelGoogleTalk", ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "google")]
        GoogleTalk,
        [EnumMarkup(LabelResource = "EnumLabelICQ", ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "icq")]
        ICQ
    }


    /// <summary>
    /// Enumeration used in the Send Instant Message action to indicate type of connection.
    /// </summary>
    public enum ConnectionType
    {
        /// <summary>
        /// Only Session_Based names a LabelResource; Custom has just its Parameter. The Parameter
        /// "session_based" also appears on Provider.SessionBased, and that member is 1 in both
        /// enums.
        /// </summary>
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "custom")]
        Custom,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), LabelResource = "EnumLabelSessionBased", Parameter = "session_based")]
        Session_Based
    }

    /// <summary>
    /// Enumeration used in the Send Instant Message action to indicate Key mode of connection.
    /// </summary>
    public enum KeyMode
    {
        /// <summary>
        /// KeyMode.Custom is 1 while ConnectionType.Custom is 0, even though both carry the
        /// Parameter "custom". Default is 0 here and is what an unset KeyMode holds.
        /// </summary>
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "default")]
        Default,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "custom")]
        Custom
    }

    /// <summary>
    /// Enumeration used in the Direct Message action to indicate Direct Message Type.
    /// </summary>
    public enum DirectMessageType
    {
        /// <summary>
        /// Sent is 0, so it is the value an unset DirectMessageType holds. Received is 1.
        /// </summary>
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "sent")]
        Sent,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "received")]
        Received
    }

    /// <summary>
    /// Enumeration used in the Direct Message action to indicate Limits.
    /// </summary>
    public enum Limits
    {
        /// <summary>
        /// The count each member stands for lives only in its Parameter string, not in its integer.
        /// For example, fifty is declared fourth, so (int)Limits.fifty is 3 while its Parameter is
        /// "50". nolimit is the one member where the two agree, at 0.
        /// </summary>
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), LabelResource = "EnumLabelnolimit", Parameter = "0")]
        nolimit,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), LabelResource = "EnumLabelfive", Parameter = "5")]
        five,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), LabelResource = "EnumLabeltwentyfive", Parameter = "25")]
        twentyfive,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), LabelResource = "EnumLabelfifty", Parameter = "50")]
        fifty,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), LabelResource = "EnumLabelhundred", Parameter = "100")]
        hundred,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), LabelResource = "EnumLabeltwofifty", Parameter = "250")]
        twofifty,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), LabelResource = "EnumLabelfivehundred", Parameter = "500")]
        fivehundred
    }

    /// <summary>
    /// Enumeration used in the session event to indicate measures.
    /// </summary>
    public enum Measure
    {
        /// <summary>
        /// Milliseconds is 0 and Hours is 3. Seconds and Minutes are 1 and 2 here, while the
        /// members with the same Parameter strings in TimeUnit are 0 and 1.
        /// </summary>
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "milliseconds")]
        Milliseconds,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "seconds")]
        Seconds,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "minutes")]
        Minutes,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "hours")]
        Hours
    }

    /// <summary>
    /// Enumeration used in inisghts to indicate metrics.
    /// </summary>
    public enum Metrics
    {
        /// <summary>
        /// Every member has a matching enum in this file whose name adds "Related", such as Fans
        /// and FansRelated. The nine members run from Users = 0 to Posts = 8.
        /// </summary>
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "users")]
        Users,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "contents")]
        Contents,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "plugins")]
        Plugins,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "stories")]
        Stories,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "impressions")]
        Impressions,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "engagements")]
        Engagements,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "fans")]
        Fans,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "views")]
        Views,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "posts")]
        Posts


    }

    /// <summary>
    /// Enumeration used in inisghts to indicate contents related metrics.
    /// </summary>
    public enum ContentsRelated
    {
        /// <summary>
        /// Values run from 0 to 12. The seven members from application_active_users_gender_age to
        /// application_block_adds also appear in UsersRelated with the same names, the same
        /// Parameters and the same integers (6 to 12), so an integer from one enum maps to the
        /// same-named member of the other.
        /// </summary>
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "application_like_adds")]
        application_like_adds,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "application_comment_adds")]
        application_comment_adds,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "application_photos")]
        application_photos,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "application_shares")]
        application_shares,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "application_status_updates")]
        application_status_updates,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "application_stream_stories")]
        application_stream_stories,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "application_active_users_gender_age")]
        application_active_users_gender_age,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "application_installed_users_locale")]
        application_installed_users_locale,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "application_installed_users_city")]
        application_installed_users_city,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "application_installed_users_country")]
        application_installed_users_country,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "application_installed_users_gender")]
        application_installed_users_gender,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "application_installed_users_age")]
        application_installed_users_age,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "application_block_adds")]
        application_block_adds



    }

    /// <summary>
    /// Enumeration used in inisghts to indicate plugins related metrics.
    /// </summary>
    public enum PluginsRelated
    {
        /// <summary>
        /// Seven members run from 0 to 6, and each login or logout variant follows its base metric.
        /// For example, application_widget_views is 4 and application_widget_views_logout is 6.
        /// </summary>
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "application_widget_activity_views")]
        application_widget_activity_views,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "application_widget_activity_views_login")]
        application_widget_activity_views_login,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "application_widget_activity_views_logout")]
        application_widget_activity_views_logout,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "application_widget_activity_views_external_referrals")]
        application_widget_activity_views_external_referrals,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "application_widget_views")]
        application_widget_views,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "application_widget_views_login")]
        application_widget_views_login,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "application_widget_views_logout")]
        application_widget_views_logout
    }

    /// <summary>
    /// Enumeration used in inisghts to indicate fans related metrics.
    /// </summary>
    public enum FansRelated
    {
        /// <summary>
        /// The Parameter equals the member name for every entry, as in every Related enum here.
        /// Values run from page_fans = 0 to page_friends_of_fans = 6.
        /// </summary>
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "page_fans")]
        page_fans,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "page_fans_locale")]
        page_fans_locale,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "page_fans_city")]
        page_fans_city,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "page_fans_country")]
        page_fans_country,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "page_fans_gender_age")]
        page_fans_gender_age,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "page_fan_adds")]
        page_fan_adds,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "page_friends_of_fans")]
        page_friends_of_fans
    }

    /// <summary>
    /// Enumeration used in inisghts to indicate impressions related metrics.
    /// </summary>
    public enum ImpressionsRelated
    {
        /// <summary>
        /// Nine members run from 0 to 8. The unique, paid and distribution variants are separate
        /// entries rather than combinable flags, so each value names exactly one metric string.
        /// </summary>
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "page_impressions")]
        page_impressions,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "page_impressions_unique")]
        page_impressions_unique,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "page_impressions_paid")]
        page_impressions_paid,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "page_impressions_paid_unique")]
        page_impressions_paid_unique,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "page_impressions_by_story_type")]
        page_impressions_by_story_type,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "page_impressions_by_city_unique")]
        page_impressions_by_city_unique,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "page_impressions_by_age_gender_unique")]
        page_impressions_by_age_gender_unique,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "page_impressions_frequency_distribution")]
        page_impressions_frequency_distribution,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "page_impressions_viral_frequency_distribution")]
        page_impressions_viral_frequency_distribution
    }

    /// <summary>
    /// Enumeration used in inisghts to indicate engagements related metrics.
    /// </summary>
    public enum EngagementsRelated
    {
        /// <summary>
        /// Eleven members run from page_engaged_users = 0 to page_negative_feedback = 10. The
        /// integers are implicit, so inserting an entry anywhere but the end shifts the value of
        /// every member after it.
        /// </summary>
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "page_engaged_users")]
        page_engaged_users,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "page_consumptions")]
        page_consumptions,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "page_consumptions_unique")]
        page_consumptions_unique,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "page_places_checkin_total")]
        page_places_checkin_total,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "page_places_checkin_total_unique")]
        page_places_checkin_total_unique,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "page_places_checkin_mobile")]
        page_places_checkin_mobile,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "page_places_checkin_mobile_unique")]
        page_places_checkin_mobile_unique,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "page_places_checkins_by_age_gender")]
        page_places_checkins_by_age_gender,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "page_places_checkins_by_locale")]
        page_places_checkins_by_locale,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "page_places_checkins_by_country")]
        page_places_checkins_by_country,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "page_negative_feedback")]
        page_negative_feedback


    }

    /// <summary>
    /// Enumeration used in inisghts to indicate posts related metrics.
    /// </summary>
    public enum PostsRelated
    {
        /// <summary>
        /// Eight members run from 0 to 7. Each impression kind is followed by its _unique variant
        /// at the next integer, for example page_posts_impressions_paid at 2 and
        /// page_posts_impressions_paid_unique at 3.
        /// </summary>
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "page_posts_impressions")]
        page_posts_impressions,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "page_posts_impressions_unique")]
        page_posts_impressions_unique,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "page_posts_impressions_paid")]
        page_posts_impressions_paid,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "page_posts_impressions_paid_unique")]
        page_posts_impressions_paid_unique,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "page_posts_impressions_organic")]
        page_posts_impressions_organic,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "page_posts_impressions_organic_unique")]
        page_posts_impressions_organic_unique,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "page_posts_impressions_viral")]
        page_posts_impressions_viral,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "page_posts_impressions_viral_unique")]
        page_posts_impressions_viral_unique

    }

    /// <summary>
    /// Errors used by the Facebook plugin.
    /// </summary>
    public enum FacebookErrors
    {
        /// <summary>
        /// None = 0 has no attribute, so the default value of the type means no error. The other
        /// members run from 55000 to 55018 without gaps and carry a LabelResource key but no
        /// Parameter.
        /// </summary>
        None = 0,
        [EnumMarkup(LabelResource = "ErrorFacebookFailed", ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R))]
        FacebookFailed = 55000,
        [EnumMarkup(LabelResource = "ErrorCanNotConnectApp", ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R))]
        CanNotConnectApp = 55001,
        [EnumMarkup(LabelResource = "ErrorRetrievingToken", ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R))]
        RetrievingToken = 55002,
        [EnumMarkup(LabelResource = "ErrorLoginFail", ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R))]
        LoginFail = 55003,
        [EnumMarkup(LabelResource = "ErrorQueryFail", ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R))]
        QueryFail = 55004,
        [EnumMarkup(LabelResource = "ErrorAnalyticsFail", ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R))]
        AnalyticsFail = 55005,
        [EnumMarkup(LabelResource = "ErrorUpdateStatus", ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R))]
        UpdateStatus = 55006,
        [EnumMarkup(LabelResource = "ErrorUploadPhoto", ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R))]
        UploadPhoto = 55007,
        [EnumMarkup(LabelResource = "ErrorCreateSession", ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R))]
        CreateSession = 55008,
        [EnumMarkup(LabelResource = "ErrorAutoExtension", ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R))]
        AutoExtension = 55009,
        [EnumMarkup(LabelResource = "ErrorCreateAlbum", ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R))]
        CreateAlbum = 55010,
        [EnumMarkup(LabelResource = "ErrorInvalidToken", ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R))]
        InvalidToken = 55011,
        [EnumMarkup(LabelResource = "ErrorRegisterAccountFail", ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R))]
        RegisterAccountFail = 55012,
        [EnumMarkup(LabelResource = "ErrorUserAccountExisits", ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R))]
        UserAccountExisits = 55013,
        [EnumMarkup(LabelResource = "ErrorRenewToken", ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R))]
        RenewToken = 55014,
        /// <summary>
        /// Label keys do not always follow the pattern "Error" plus the member name.
        /// PostingtoAlbum, NoAccount and NullValue use keys that insert "Facebook" after "Error".
        /// </summary>
        [EnumMarkup(LabelResource = "ErrorFacebookPostingtoAlbum", ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R))]
        PostingtoAlbum = 55015,
        [EnumMarkup(LabelResource = "ErrorFacebookNoAccount", ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R))]
        NoAccount = 55016,
        [EnumMarkup(LabelResource = "ErrorFacebookNullValue", ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R))]
        NullValue = 55017,
        [EnumMarkup(LabelResource = "ErrorSearchFail", ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R))]
        SearchFail = 55018

    }

    /// <summary>
    /// Enumeration used in the post action to indicate post types.
    /// </summary>
    public enum PostType
    {
        /// <summary>
        /// Text, File and Field are fixed at 0, 1 and 2. PutType declares Text and File with the
        /// same integers and Parameters, so an integer cast between the two enums keeps Text and
        /// File, while Field (2) has no PutType member.
        /// </summary>
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "text")]
        Text = 0,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "file")]
        File = 1,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "field")]
        Field = 2
    }

    /// <summary>
    /// Enumerations used in upload photo action to indicate photo types
    /// </summary>
    public enum PhotoTypes
    {
        /// <summary>
        /// Parameters use snake case, for example "existing_album" for ExistingAlbum. Wall is 0 and
        /// therefore the default.
        /// </summary>
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "wall")]
        Wall,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "existing_album")]
        ExistingAlbum,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "new_album")]
        NewAlbum
    }

    /// <summary>
    /// Enumerations used in page posts search posts action to indicate page scopes
    /// </summary>
    public enum PageScopes
    {
        /// <summary>
        /// The member names are shortened with "Pg", while the Parameters spell out default_page
        /// and specific_page.
        /// </summary>
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "default_page")]
        DefaultPg,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "specific_page")]
        SpecificPg
    }

    /// <summary>
    /// Enumerations used in page posts search posts action to indicate field scopes
    /// </summary>
    public enum FieldScopes
    { 
        /// <summary>
        /// AllFields is 0. The Parameter of SpecificFields reads "specified_fields", not a copy of
        /// the member name.
        /// </summary>
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "all_fields")]
        AllFields,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "specified_fields")]
        SpecificFields
    }

    /// <summary>
    /// Enumerations used in cookie filters action to indicate cookie filters
    /// </summary>
    public enum CookieFilter
    {
        /// <summary>
        /// The values run from Block = 0 to Allow = 3 and are plain positions, not bit flags.
        /// Or-ing two of them gives another member; for example, Read | Write is 1 | 2, which is 3,
        /// or Allow.
        /// </summary>
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "block")]
        Block,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "read")]
        Read,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "write")]
        Write,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "allow")]
        Allow
    }

    /// <summary>
    /// Provider
    /// </summary>
    public enum Provider
    {
        /// <summary>
        /// NoSession is 0, so an unset Provider means no session.
        /// </summary>
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "no_session")]
        NoSession,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Network.R), Parameter = "session_based")]
        SessionBased
    }

    /// <summary>
    /// Labels and Parameters come from the common plugin resource class (CommonR), not the network
    /// one. Values are set explicitly from 0 to 5, so reordering the lines does not change them.
    /// </summary>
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

    /// <summary>
    /// Parameters and integers match the first two PostType members. typeof(NetworkR) is the alias
    /// for the same network R class that the older enums here name in full.
    /// </summary>
    public enum PutType
    {
        [EnumMarkup(ResourceClass = typeof(NetworkR), Parameter = "text")]
        Text = 0,
        [EnumMarkup(ResourceClass = typeof(NetworkR), Parameter = "file")]
        File = 1,
    }

    /// <summary>
    /// Values are powers of two, so several versions can be or-ed into one value; for example,
    /// TLS11 | TLS12 is 8 + 16 = 24. Without a [Flags] attribute, ToString() on such a combination
    /// returns "24" rather than member names. Zero is not a member, so default(SSLVersion) names no
    /// version.
    /// </summary>
    public enum SSLVersion
    {
        SSL2 = 1,
        SSL3 = 2,
        TLS1 = 4,
        TLS11 = 8,
        TLS12 = 16,
    }

    /// <summary>
    /// This is a plain enum with no EnumMarkup and lowercase member names, numbered from type = 0
    /// to limit = 8.
    /// </summary>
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

    /// <summary>
    /// Ten members run from Post = 0 to News = 9, with explicit values. Each Parameter is the
    /// lowercase member name.
    /// </summary>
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

    /// <summary>
    /// SendIMFailed (28052) has the same code as TwitterErrors.TwitterFailed, and PortMustAllowed
    /// (28057) the same as TwitterErrors.DeprecatedFound, so a bare number does not tell which enum
    /// it came from.
    /// </summary>
    public enum SendIMError
    {
        ToAccountUnknow = 28051,
        SendIMFailed = 28052,
        PortMustAllowed = 28057,
    }

    /// <summary>
    /// This is a three-entry subset of ProxyType with the same labels and Parameters but different
    /// numbers. Http is 2 here and 5 in ProxyType, so converting by integer turns
    /// SlimProxyType.Http into ProxyType.Socks4.
    /// </summary>
    public enum SlimProxyType
    {
        [EnumMarkup(ResourceClass = typeof(CommonR), LabelResource = "EnumLabelProxyDefault", Parameter = "default")]
        Default = 0,
        [EnumMarkup(ResourceClass = typeof(CommonR), LabelResource = "EnumLabelProxyNone", Parameter = "none")]
        None = 1,
        [EnumMarkup(ResourceClass = typeof(CommonR), LabelResource = "EnumLabelProxyHttp", Parameter = "http")]
        Http = 2,
    }

    /// <summary>
    /// Current is 0, so it is the value an unset StatusTypes holds.
    /// </summary>
    public enum StatusTypes
    {
        [EnumMarkup(ResourceClass = typeof(NetworkR), Parameter = "current")]
        Current = 0,
        [EnumMarkup(ResourceClass = typeof(NetworkR), Parameter = "specific")]
        Specific = 1,
    }

    /// <summary>
    /// Seven members run from 0 to 6, with values written out. The storyteller breakdowns by story
    /// type, by age and gender, by country and by locale follow the two base metrics.
    /// </summary>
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

    /// <summary>
    /// Member names and Parameters differ here: days_28 carries "month", Lifetime carries
    /// "life_time" and All carries "every_period". Text taken from a Parameter therefore does not
    /// match the member name.
    /// </summary>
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

    /// <summary>
    /// Seconds is 0 and Minutes is 1, each one lower than the Measure member with the same
    /// Parameter, because Measure starts with Milliseconds at 0.
    /// </summary>
    public enum TimeUnit
    {
        [EnumMarkup(ResourceClass = typeof(NetworkR), Parameter = "seconds")]
        Seconds = 0,
        [EnumMarkup(ResourceClass = typeof(NetworkR), Parameter = "minutes")]
        Minutes = 1,
    }

    /// <summary>
    /// Home is 0 and User is 1. The Parameter "user" also appears on SearchTypes.User, which is 2.
    /// </summary>
    public enum TimelineType
    {
        [EnumMarkup(ResourceClass = typeof(NetworkR), Parameter = "home")]
        Home = 0,
        [EnumMarkup(ResourceClass = typeof(NetworkR), Parameter = "user")]
        User = 1,
    }

    /// <summary>
    /// UnauthorizedAccess (28035) is the lowest code even though it is listed second. No member is
    /// 0, so default(TwitterErrors) names no error.
    /// </summary>
    public enum TwitterErrors
    {
        TwitterFailed = 28052,
        UnauthorizedAccess = 28035,
        StatusNotFound = 28053,
        UserNotFound = 28056,
        DeprecatedFound = 28057,
    }

    /// <summary>
    /// Me is 0, so an unset UserScopes means the Me scope.
    /// </summary>
    public enum UserScopes
    {
        [EnumMarkup(ResourceClass = typeof(NetworkR), Parameter = "me")]
        Me = 0,
        [EnumMarkup(ResourceClass = typeof(NetworkR), Parameter = "friend")]
        Friend = 1,
    }

    /// <summary>
    /// Thirteen members run from 0 to 12. The seven from application_active_users_gender_age onward
    /// match ContentsRelated in name, Parameter and integer.
    /// </summary>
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

    /// <summary>
    /// Four members run from page_views = 0 to page_views_external_referrals = 3. This is the last
    /// of the nine Related enums that line up with Metrics by name.
    /// </summary>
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
