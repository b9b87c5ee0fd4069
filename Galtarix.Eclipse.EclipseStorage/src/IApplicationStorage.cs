using System;
using System.IO;

namespace Galtarix.Eclipse.EclipseStorage
{
    /// <summary>
    /// Implement interface for application meta data.
    /// </summary>
    public interface IApplicationStorage
    {
        /// <summary>
        /// Save role content
        /// </summary>
        /// <param name="role">Role content to save</param>
        /// <param name="strRoleName">Role name</param>
        /// <returns></returns>
        void SaveRole(Stream role, string strRoleName);

        /// <summary>
        /// Save app profile content
        /// </summary>
        /// <param name="role">App profile content to save</param>
        /// <param name="strAppProfileName">App profile name</param>
        /// <returns></returns>
        void SaveAppProfile(Stream role, string strAppProfileName);

        /// <summary>
        /// Get role content
        /// </summary>
        /// <param name="strRoleName">Role name</param>
        /// <returns></returns>
        Stream GetRole(string strRoleName);

        /// <summary>
        /// Get app profile content
        /// </summary>
        /// <param name="strAppProfileName">App profile name</param>
        /// <returns></returns>
        Stream GetAppProfile(string strAppProfileName);

        /// <summary>
        /// Get access control data
        /// </summary>
        /// <param name="strAccessControlName">Access control name</param>
        /// <returns></returns>
        Stream GetAccessControl(string strAccessControlName);

        /// <summary>
        /// Check is role existed
        /// </summary>
        /// <param name="strRoleName">Role name</param>
        /// <returns>true - existed, false - not exsted</returns>
        bool IsRoleExisted(string strRoleName);

        /// <summary>
        /// Check is app profile existed
        /// </summary>
        /// <param name="strAppProfileName">App profile name</param>
        /// <returns>true - existed, false - not exsted</returns>
        bool IsAppProfileExisted(string strAppProfileName);

        /// <summary>
        /// Check is access control existed
        /// </summary>
        /// <param name="strAccessControlName">Access control name</param>
        /// <returns>true - existed, false - not exsted</returns>
        bool IsAccessControlExisted(string strAccessControlName);

        /// <summary>
        /// Get lastwritedatetime of a role
        /// </summary>
        /// <param name="strRoleName">Role name</param>
        /// <returns>LastWriteTime</returns>
        DateTime GetRoleLastWriteTime(string strRoleName);

        /// <summary>
        /// Get lastwritedatetime of a AppProfile
        /// </summary>
        /// <param name="strAppProfileName">AppProfile name</param>
        /// <returns>LastWriteTime</returns>
        DateTime GetAppProfileLastWriteTime(string strAppProfileName);
    }

    /// <summary>
    /// Application modes
    /// </summary>
    public enum AppMode : int
    {
        /// <summary>
        /// Standalone mode
        /// </summary>
        Standalone,

        /// <summary>
        /// Client mode
        /// </summary>
        Client,

        /// <summary>
        /// Server mode
        /// </summary>
        Server,

        // The names the callers use, as second names of the modes above.
        // A single station: the desktop program, whose job is saved whole (Local), with every
        // tool open to it (Active, Cap: capture mode), no automatic export (AppAndKfs), no
        // other station changing its jobs (LABELER), and deleted batches moved aside beside
        // the other batches (SoloProduction).
        StandAlone = Standalone, STANDALONE = Standalone, Desktop = Standalone, Local = Standalone,
        Active = Standalone, Cap = Standalone, AppAndKfs = Standalone, LABELER = Standalone,
        SoloProduction = Standalone, Scanning = Standalone,
        // A station of a server: it connects (Remote, Web; the export services, which register
        // for the server's batch callbacks), fetches page images from the server before using
        // them (Eclipse, Release, ScanProcessing), saves a new batch name at once for the other
        // stations (OCP), and is not the capture mode (Ver).
        REMOTE = Client, Remote = Client, Web = Client, ClientServer = Client, ExportService = Client,
        Eclipse = Client, Release = Client, ScanProcessing = Client, OCP = Client, Ver = Client
    } ;
}
