/*
 * Finds and instantiates one OCR engine factory plugin, then hands out engines and languages from
 * it. GetInstance creates the single loader under a shared lock and runs InitializeEngines once.
 * That method probes two plugin file names in the folder holding this assembly and keeps the first
 * one VerifyAndLoad accepts. VerifyAndLoad admits a plugin only if its public key matches this
 * assembly's byte for byte and it defines a class deriving from OCREngineFactory. GetOCREngine and
 * GetLanguage take the same lock and throw ApplicationException when no plugin was accepted.
 */
using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Reflection;
using System.Diagnostics.CodeAnalysis;

using Galtarix.VRS.UI.Common.IOCR;

namespace Galtarix.VRS.UI.Common.OCR
{
    public class OCREngineLoader
    {
        private static OCREngineLoader sm_oOCREngineLoader = null;
        /// <summary>
        /// Guards creation of the instance and every call into the factory.
        /// </summary>
        private static readonly object sm_oLock = new object();
        /// <summary>
        /// Stays null when no plugin passes verification, which makes GetOCREngine and GetLanguage
        /// throw.
        /// </summary>
        private OCREngineFactory m_oOCREngineFactory;
        private bool m_bFoundEngine;
        
        private OCREngineLoader() { }

        public static OCREngineLoader GetInstance()
        {
            lock (sm_oLock)
            {
                if (sm_oOCREngineLoader == null)
                {
                    sm_oOCREngineLoader = new OCREngineLoader();
                    // Initialization runs inside the lock, so concurrent first callers wait and
                    // then receive a fully probed loader.
                    sm_oOCREngineLoader.InitializeEngines();
                }
            }
            return sm_oOCREngineLoader;
        }

        public IOCREngine GetOCREngine()
        {
            lock (sm_oLock)
            {
                if (m_oOCREngineFactory != null)
                {
                    return m_oOCREngineFactory.GetOCREngine();
                }
                else
                {
                    throw new ApplicationException("OCR Engine has not been initialized.");
                }
            }
        }

        public OCRLanguage GetLanguage(string name)
        {
            lock (sm_oLock)
            {
                if (m_oOCREngineFactory != null)
                {
                    return m_oOCREngineFactory.GetLanguage(name);
                }
                else
                {
                    throw new ApplicationException("OCR Engine has not been initialized.");
                }
            }
        }

        private void InitializeEngines()
        {
            // Returns early once a factory has been accepted, so a repeat call keeps the existing
            // factory.
            if (m_bFoundEngine)
            {
                return;
            }

            // Probed in this order; the first acceptable file wins, so the second is tried only if
            // the first is absent or rejected.
            string[] sOcrPluginNames = {"Galtarix.VRS.UI.Common.FROcr.dll", "Galtarix.VRS.UI.Common.OmniPageOcr.dll"};

            Assembly executingAssembly = Assembly.GetExecutingAssembly();
            FileInfo fileInfo = new FileInfo(executingAssembly.Location);
            string strshortpath = fileInfo.DirectoryName;

            m_bFoundEngine = false;
            byte[] publickeys = executingAssembly.GetName().GetPublicKey();
            foreach (string sOcrPluginName in sOcrPluginNames)
            {
                if (!String.IsNullOrEmpty(sOcrPluginName))
                {
                    string sOcrAssemblyFullPath = Path.Combine(strshortpath, sOcrPluginName);
                    if (File.Exists(sOcrAssemblyFullPath))
                    {
                        // Any failure for one plugin, including a load error rethrown by
                        // VerifyAndLoad or a failed cast, is swallowed and the next name is tried.
                        try
                        {
                            string strError = String.Empty;
                            Type oType = null;
                            if (VerifyAndLoad(sOcrAssemblyFullPath, publickeys, ref oType) && oType != null)
                            {
                                // The chosen type needs a public parameterless constructor for
                                // Activator.CreateInstance.
                                m_oOCREngineFactory = (OCREngineFactory)Activator.CreateInstance(oType);
                                m_bFoundEngine = true;
                            }
                            if (m_bFoundEngine)
                            {
                                break;
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
        }
        
        // Verifies the publisher of the ocr bridge assembly.
        private bool VerifyAndLoad(string strFullPath, byte[] publickeys, ref Type oType)
        {
            bool bRval = false;
            try
            {
                // Verify the publisher of the ocr bridge assembly.
                AssemblyName assemblyName = AssemblyName.GetAssemblyName(strFullPath);
                byte[] bytesFile = assemblyName.GetPublicKey();
                // Keys of different length reject the file without comparing bytes; the first
                // differing byte returns false at once.
                if (publickeys.Length == bytesFile.Length)
                {
                    for (int k = 0; k < publickeys.Length; k++)
                    {
                        if (publickeys[k] != bytesFile[k])
                        {
                            return false;
                        }
                    }
                    // Load the ocr bridge assembly and verify that it contains types that
                    // derive from the base OCR classes.
                    Assembly oAssembly = Assembly.LoadFrom(strFullPath);
                    Type[] types = null;
                    try
                    {
                        types = oAssembly.GetTypes();
                    }
                    catch (ReflectionTypeLoadException e)
                    {
                        // When some types fail to load, the partial array holds null entries for
                        // them, which the loop below skips.
                        types = e.Types;
                    }

                    Type oBaseType = typeof(OCREngineFactory);
                    foreach (Type oLoadedType in types)
                    {
                        // Takes the first class in GetTypes order that derives from
                        // OCREngineFactory; if none does, oType is left unchanged and false is
                        // returned.
                        if (oLoadedType != null && oLoadedType.IsClass && oLoadedType.IsSubclassOf(oBaseType))
                        {
                            oType = oLoadedType;
                            bRval = true;
                            break;
                        }
                    }
                }
            }
            catch
            {
                // Exceptions from reading or loading the file propagate to InitializeEngines,
                // which discards them.
                throw;
            }
            return bRval;
        }
    }
}
