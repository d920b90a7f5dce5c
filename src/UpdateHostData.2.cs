using System.Collections.Generic;
using Common.Entity;


namespace Common
{
    /// <summary>
    /// Holds version, package URL and MD5 settings for the client, the server and the updater, plus
    /// license fields. Force starts as true and ServerPort as 0 unless they are set.
    /// </summary>
    public class UpdateHostData
    {
        public bool Force { get; set; } = true;

        public string ClientBehaviorUrl { get; set; }
        public string ClientVersion { get; set; }
        public string ClientUpdatesUrl { get; set; }
        public string ClientPackageUrl { get; set; }
        public string ClientPackageMd5 { get; set; }
        public string ClientPackagePro { get; set; }
        public string ClientADUrl { get; set; }

        public string ServerVersion { get; set; }
        public string ServerUpdatesUrl { get; set; }
        public string ServerPackageUrl { get; set; }
        public string ServerPackageMd5 { get; set; }
        public string ServerPackagePro { get; set; }
        public string ServerADUrl { get; set; }

        public string UpdateVersion { get; set; }
        public string UpdatePackageUrl { get; set; }
        public string UpdatePackageMd5 { get; set; }

        /// <summary>
        /// Stays null unless assigned, so check it before iterating.
        /// </summary>
        public List<string> BackupHosts { get; set; }

        public string ClientLicense { get; set; }
        public string ServerIp { get; set; }
        public int ServerPort { get; set; } = 0;
        public string LicenseUpdateUrl { get; set; }
    }
}
