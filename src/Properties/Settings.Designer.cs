namespace SMS_Sync_Viewer.Properties
{
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("CREATE TABLE @Table ([Folder] varchar(50), [FromText] varchar(255), [FromNum] varchar(50), [ToText] varchar(255), [ToNum] varchar(50), [Date] datetime, [Message] varchar(8000))")]
        public string CreateTableSQL
        {
            get { return ((string)(this["CreateTableSQL"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("INSERT INTO @TableName ([Folder], [FromText], [FromNum], [ToText], [ToNum], [Date], [Message]) VALUES (@Folder, @FromText, @FromNum, @ToText, @ToNum, @Date, @Message)")]
        public string InsertRowSQL
        {
            get { return ((string)(this["InsertRowSQL"])); }
        }
    }
}
