/*
 * Binds the settings of a Facebook analytics step on top of the shared authentication binder.
 * These are the names of the variables that receive total likes, friends of fans, people talking
 * about, weekly reach, engaged users and virality, plus the metric, the time period and the target
 * data set. Load and Save call the base first, so the session or credential settings are handled
 * before these keys. Save writes a variable name only when it is non-empty, so a blank field
 * leaves its key absent from the parameters.
 */
using System;

using BelveNex.Plugins.Network.Actions;

namespace BelveNex.Plugins.Network.Binders.Facebook
{
    public class AnalyticsBinder : FacebookAuthenticationCtrlBinder
    {
        private const string ParamTotalLikes = "TOTALLIKES";
        private const string ParamFriendsFans = "FRIENDSFANS";
        private const string ParamPeopleTalkAbout = "PEOPLETALKABOUT";
        private const string ParamWeeklyTotalReach = "WEEKLYTOTALREACH";
        private const string ParamEngagedUsers = "ENGAGEDUSERS";
        private const string ParamVirality = "VIRALITY";
        private const string ParamMetric = "METRIC";
        private const string ParamTimePeriod = "TIMEPERIOD";
        private const string ParamAnalyticsDataSet = "ANALYTICSDATASET";
        private const Metrics DefaultMetric = Metrics.Users;
        private const TimePeriods DefaultPeriod = TimePeriods.Day;

        private string _TotalLikesVar;
        public string TotalLikesVar
        {
            get { return _TotalLikesVar; }
            set
            {
                _TotalLikesVar = value;
                RaisePropertyChanged("TotalLikesVar");
            }
        }

        private string _FriendsFansVar;
        public string FriendsFansVar
        {
            get { return _FriendsFansVar; }
            set
            {
                _FriendsFansVar = value;
                RaisePropertyChanged("FriendsFansVar");
            }
        }

        private string _PeopleTalkingAboutVar;
        public string PeopleTalkingAboutVar
        {
            get { return _PeopleTalkingAboutVar; }
            set
            {
                _PeopleTalkingAboutVar = value;
                RaisePropertyChanged("PeopleTalkingAboutVar");
            }
        }

        private string _WeeklyTotalReachVar;
        public string WeeklyTotalReachVar
        {
            get { return _WeeklyTotalReachVar; }
            set
            {
                _WeeklyTotalReachVar = value;
                RaisePropertyChanged("WeeklyTotalReachVar");
            }
        }

        private string _EngagedUsersVar;
        public string EngagedUsersVar
        {
            get { return _EngagedUsersVar; }
            set
            {
                _EngagedUsersVar = value;
                RaisePropertyChanged("EngagedUsersVar");
            }
        }

        private string _ViralityVar;
        public string ViralityVar
        {
            get { return _ViralityVar; }
            set
            {
                _ViralityVar = value;
                RaisePropertyChanged("ViralityVar");
            }
        }

        private Metrics _Metric;
        public Metrics Metric
        {
            get { return _Metric; }
            set
            {
                _Metric = value;
                RaisePropertyChanged("Metric");
            }
        }

        private TimePeriods _TimePeriod;
        public TimePeriods TimePeriod
        {
            get { return _TimePeriod; }
            set
            {
                _TimePeriod = value;
                RaisePropertyChanged("TimePeriod");
            }
        }

        private string _AnalyticsDataSet;
        public string AnalyticsDataSet
        {
            get { return _AnalyticsDataSet; }
            set
            {
                _AnalyticsDataSet = value;
                RaisePropertyChanged("AnalyticsDataSet");
            }
        }

        /// <summary>
        /// The base call throws when the value is blank and the name matches one of the base
        /// class's Param constants; its return value is ignored because it is the value itself.
        /// Otherwise the lookup below searches only this class's own static fields, since GetField
        /// without FlattenHierarchy skips inherited statics. A blank value with name "Virality"
        /// therefore throws with "VIRALITY".
        /// </summary>
        public override string RFilter(string value, string name)
        {
            base.RFilter(value, name);

            if (string.IsNullOrWhiteSpace(value))
            {
                string fName = string.Format("Param{0}", name);
                Type type = typeof(AnalyticsBinder);
                System.Reflection.FieldInfo field = type.GetField(fName, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
                throw new MissingRequiredParameterException(field.GetValue(field.Name).ToString());
            }
            return value;
        }

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);

            TotalLikesVar = p.GetString(ParamTotalLikes);
            FriendsFansVar = p.GetString(ParamFriendsFans);
            PeopleTalkingAboutVar = p.GetString(ParamPeopleTalkAbout);
            WeeklyTotalReachVar = p.GetString(ParamWeeklyTotalReach);
            EngagedUsersVar = p.GetString(ParamEngagedUsers);
            ViralityVar = p.GetString(ParamVirality);
            // When METRIC is absent, Metric falls back to Users; when TIMEPERIOD is absent,
            // TimePeriod falls back to Day. These literals match DefaultMetric and DefaultPeriod.
            this.Metric = p.GetEnum<Metrics>(ParamMetric, Metrics.Users);
            this.TimePeriod = p.GetEnum<TimePeriods>(ParamTimePeriod, TimePeriods.Day);
            this.AnalyticsDataSet = p.GetString(ParamAnalyticsDataSet);
        }


        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);

            // Each variable key is written only when a name is set; an empty or null name is not
            // stored at all.
            if (!string.IsNullOrEmpty(this.TotalLikesVar)) p.Set(ParamTotalLikes, this.TotalLikesVar);
            if (!string.IsNullOrEmpty(this.FriendsFansVar)) p.Set(ParamFriendsFans, this.FriendsFansVar);
            if (!string.IsNullOrEmpty(this.PeopleTalkingAboutVar)) p.Set(ParamPeopleTalkAbout, this.PeopleTalkingAboutVar);
            if (!string.IsNullOrEmpty(this.WeeklyTotalReachVar)) p.Set(ParamWeeklyTotalReach, this.WeeklyTotalReachVar);
            if (!string.IsNullOrEmpty(this.EngagedUsersVar)) p.Set(ParamEngagedUsers, this.EngagedUsersVar);
            if (!string.IsNullOrEmpty(this.ViralityVar)) p.Set(ParamVirality, this.ViralityVar);
            // Metric is written unconditionally, unlike the variable names above.
            p.Set(ParamMetric, this.Metric);
            if (!string.IsNullOrEmpty(this.TimePeriod.ToString())) p.Set(ParamTimePeriod, this.TimePeriod);
            if (!string.IsNullOrEmpty(this.AnalyticsDataSet)) p.Set(ParamAnalyticsDataSet, this.AnalyticsDataSet);
        }
    }
}
