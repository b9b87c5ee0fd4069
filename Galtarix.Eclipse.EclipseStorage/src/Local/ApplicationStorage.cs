/*
 * Keeps roles and application profiles as files in the folders named by StorageInfo, and reads
 * roles, profiles and access-control entries back as read-only file streams. Both save methods
 * create the target folder when it is missing and write the stream over any existing file. They
 * then call Utilities.UpdateSecurityFile on the written file and close the incoming stream, even
 * if the write failed. The remaining methods build a file name through Paths, then open the file,
 * test whether it exists, or read its last write time.
 */
using System;
using System.IO;
using Galtarix.VRS.UI.Common.Tools;
using Galtarix.Eclipse.Tools;
using Galtarix.Eclipse.EclipseStorage.Shared;
using Galtarix.Eclipse.CommonException;


namespace Galtarix.Eclipse.EclipseStorage.Local
{
    internal class ApplicationStorage : IApplicationStorage
    {
        private StorageInfo _info;
        public ApplicationStorage(StorageInfo inf)
        {
            _info = inf;
        }

        /// <summary>
        /// Takes ownership of role: the finally block closes it even when resolving the name or
        /// writing fails, so the caller must not use the stream afterwards.
        /// </summary>
        public void SaveRole(Stream role, string strRoleName)
        {
            if (!Directory.Exists(_info.RolesPath))
            {
                Directory.CreateDirectory(_info.RolesPath);
            }
            try
            {
                string strRoleFileName = Paths.GetRoleFullFileName(strRoleName, _info.RolesPath);
                role.SaveStreamToFile(strRoleFileName, true);
                Utilities.UpdateSecurityFile(strRoleFileName);
            }
            finally
            {
                role.Close();
            }
        }

        public void SaveAppProfile(Stream appProfile, string strAppProfileName)
        {
            if (!Directory.Exists(_info.AppProfilePath))
            {
                Directory.CreateDirectory(_info.AppProfilePath);
            }
            try
            {
                string strAppProfileFileName = Paths.GetRoleFullFileName(strAppProfileName, _info.AppProfilePath);
                appProfile.SaveStreamToFile(strAppProfileFileName, true);
                Utilities.UpdateSecurityFile(strAppProfileFileName);
            }
            finally
            {
                appProfile.Close();
            }
        }

        public Stream GetRole(string strRoleName)
        {
            // Opens the file for reading and hands the open stream to the caller, who must dispose
            // it. A missing file makes the FileStream constructor throw FileNotFoundException
            // instead of returning null.
            return new FileStream(Paths.GetRoleFullFileName(strRoleName, _info.RolesPath), FileMode.Open, FileAccess.Read);
        }

        public Stream GetAppProfile(string strAppProfileName)
        {
            return new FileStream(Paths.GetAppProfileFullFileName(strAppProfileName, _info.AppProfilePath), FileMode.Open, FileAccess.Read);
        }

        public Stream GetAccessControl(string strAccessControlName)
        {
            return new FileStream(Paths.GetAccessControlFullFileName(strAccessControlName, _info.AccessControlPath), FileMode.Open, FileAccess.Read);
        }

        public bool IsRoleExisted(string strRoleName)
        {
            return File.Exists(Paths.GetRoleFullFileName(strRoleName, _info.RolesPath));
        }

        public bool IsAppProfileExisted(string strAppProfileName)
        {
            return File.Exists(Paths.GetAppProfileFullFileName(strAppProfileName, _info.AppProfilePath));
        }

        public bool IsAccessControlExisted(string strAccessControlName)
        {
            return File.Exists(Paths.GetAccessControlFullFileName(strAccessControlName, _info.AccessControlPath));
        }

        /// <summary>
        /// File.GetLastWriteTime does not throw for a missing file; it returns a fixed default time
        /// instead. Callers that need a real time should check IsRoleExisted first.
        /// </summary>
        public DateTime GetRoleLastWriteTime(string strRoleName)
        {
            return File.GetLastWriteTime(Paths.GetRoleFullFileName(strRoleName, _info.RolesPath));
        }

        public DateTime GetAppProfileLastWriteTime(string strAppProfileName)
        {
            return File.GetLastWriteTime(Paths.GetAppProfileFullFileName(strAppProfileName, _info.AppProfilePath));
        }
    }
}
