/*
 * Wraps a native classifier library and a configuration helper so that an image can be sorted into
 * a trained category, and offers maintenance calls that train, save or list a model. classify
 * first runs self_init, which does one-time setup and then calls load_model_if_necessary. On first
 * use, the shared handle in _hClassifier is created and loaded from the project file, and it is
 * rebuilt whenever that file's last-write time changes. A named mutex serialises model loading and
 * creation. dump_model, retrain and self_test each create and destroy their own temporary handle
 * and never touch the shared one.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using System.Threading;
using System.Text;
using System.Security;
using System.Linq;

namespace Galtarix.Eclipse.Toolkit
{
    /// <summary>
    /// Keeps one lazily created native handle per instance, so repeated classify calls on the same
    /// instance reuse the loaded model.
    /// </summary>
    public class VrsClassify
    {
        /// <summary>
        /// Stays true until both fnprelim and the config load succeed in self_init; while it is
        /// true, every classify call retries that setup.
        /// </summary>
        private bool _needs_init;
        private bool _trace;
        /// <summary>
        /// Native classifier handle used by classify. The value 0 means no handle exists, which
        /// get_classifier_handle requires and dispose_classifier_handle restores.
        /// </summary>
        private int _hClassifier;
        /// <summary>
        /// Passed to vrs_classify_classify as the number of candidates the engine ranks, although
        /// classify reads only the top one; the constructor sets 5.
        /// </summary>
        private int _maxNumberOfResults;
        /// <summary>
        /// Holds a path returned by the configuration helper, queried once and then reused; a null
        /// or empty value means it is queried again.
        /// </summary>
        private string _VrsProfilePath;
        private string _AutoProfileBinSetFileName;
        /// <summary>
        /// Last-write time of the project file when the model was last loaded or created; if the
        /// file's time differs, load_model_if_necessary rebuilds the handle.
        /// </summary>
        private DateTime _savedProjWriteTime;
        // Do not search PATH environment variable.
        // Windows API search order #1 for a DLL: Where Toolkit.dll is.
        //
        [DllImport("AutoProfileUtil.dll", CallingConvention = CallingConvention.StdCall)]
        [System.Runtime.InteropServices.DefaultDllImportSearchPaths(System.Runtime.InteropServices.DllImportSearchPath.AssemblyDirectory)]
        static extern public int fnprelim();
        
        /// <summary>
        /// The callee fills the StringBuilder up to buffersize characters. No CharSet is given, so
        /// strings marshal as ANSI here, unlike the Unicode classifier imports below.
        /// </summary>
        [DllImport("AutoProfileUtil.dll", CallingConvention = CallingConvention.StdCall)]
        [System.Runtime.InteropServices.DefaultDllImportSearchPaths(System.Runtime.InteropServices.DllImportSearchPath.AssemblyDirectory)]
        static extern public int APCFG_GetProfileFolderName(StringBuilder foldername, Int32 buffersize);

        [DllImport("AutoProfileUtil.dll", CallingConvention = CallingConvention.StdCall)]
        [System.Runtime.InteropServices.DefaultDllImportSearchPaths(System.Runtime.InteropServices.DllImportSearchPath.AssemblyDirectory)]
        static extern public int APCFG_GetBinarizerSettingsFileName(StringBuilder filename, Int32 buffersize);

        /// <summary>
        /// Writes a new handle into the out parameter; get_classifier_handle treats any nonzero
        /// status as failure.
        /// </summary>
        [DllImport("dorvolinClassAPI.dll", CallingConvention = CallingConvention.StdCall)]
        [System.Runtime.InteropServices.DefaultDllImportSearchPaths(System.Runtime.InteropServices.DllImportSearchPath.AssemblyDirectory)]
        static extern public int vrs_classify_create(out int hClassifier);

        [DllImport("dorvolinClassAPI.dll", CallingConvention = CallingConvention.StdCall)]
        [System.Runtime.InteropServices.DefaultDllImportSearchPaths(System.Runtime.InteropServices.DllImportSearchPath.AssemblyDirectory)]
        static extern public int vrs_classify_destroy(int hClassifier);

        [DllImport("dorvolinClassAPI.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        [System.Runtime.InteropServices.DefaultDllImportSearchPaths(System.Runtime.InteropServices.DllImportSearchPath.AssemblyDirectory)]
        static extern public int vrs_classify_load_model(int hClassifier, string modelFileName);

        [DllImport("dorvolinClassAPI.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        [System.Runtime.InteropServices.DefaultDllImportSearchPaths(System.Runtime.InteropServices.DllImportSearchPath.AssemblyDirectory)]
        static extern public int vrs_classify_save_model(int hClassifier, string modelFileName);

        [DllImport("dorvolinClassAPI.dll", CallingConvention = CallingConvention.StdCall)]
        [System.Runtime.InteropServices.DefaultDllImportSearchPaths(System.Runtime.InteropServices.DllImportSearchPath.AssemblyDirectory)]
        static extern public int vrs_classify_get_number_of_classes(int hClassifier, out int numberOfClasses);

        /// <summary>
        /// Copies the name of classId into buffer, limited to bufferSize characters.
        /// </summary>
        [DllImport("dorvolinClassAPI.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        [System.Runtime.InteropServices.DefaultDllImportSearchPaths(System.Runtime.InteropServices.DllImportSearchPath.AssemblyDirectory)]
        static extern public int vrs_classify_get_class_name(
            int hClassifier,
            int classId,
            StringBuilder buffer,
            int bufferSize);

        [DllImport("dorvolinClassAPI.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        [System.Runtime.InteropServices.DefaultDllImportSearchPaths(System.Runtime.InteropServices.DllImportSearchPath.AssemblyDirectory)]
        static extern public int vrs_classify_train(int hClassifier, string rootImageDirectoryName);

        /// <summary>
        /// Runs classification and keeps the ranked results inside the handle, where
        /// vrs_classify_get_number_of_results and vrs_classify_get_result read them afterward.
        /// </summary>
        [DllImport("dorvolinClassAPI.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        [System.Runtime.InteropServices.DefaultDllImportSearchPaths(System.Runtime.InteropServices.DllImportSearchPath.AssemblyDirectory)]
        static extern public int vrs_classify_classify(int hClassifier, string imageFileName, int maxNumberOfResults);

        [DllImport("dorvolinClassAPI.dll", CallingConvention = CallingConvention.StdCall)]
        [System.Runtime.InteropServices.DefaultDllImportSearchPaths(System.Runtime.InteropServices.DllImportSearchPath.AssemblyDirectory)]
        static extern public int vrs_classify_get_number_of_results(int hClassifier, out int numberOfResults);

        [DllImport("dorvolinClassAPI.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        [System.Runtime.InteropServices.DefaultDllImportSearchPaths(System.Runtime.InteropServices.DllImportSearchPath.AssemblyDirectory)]
        static extern public int vrs_classify_get_result(
            int hClassifier,
            int resultIndex,
            StringBuilder buffer,
            int bufferSize,
            out float score);
        #region values returned from dorvolinClassAPI.dll API functions
        /// <summary>
        /// Status codes returned by the native classifier functions; each check in this class
        /// compares against SUCCESS.
        /// </summary>
        public struct Errors
        {
            // values
            public const int SUCCESS = 0;

            // bad argument errors
            public const int BAD_HANDLE = -100;
            public const int BAD_POINTER = -101;
            public const int BUFFER_TOO_SMALL = -102;
            public const int UNKNOWN_ERROR_CODE = -103;
            public const int LICENSING_FAIL = -1000;
            public const int MEMORY_ALLOC_ERROR = -104;

            // errors specific to this API
            public const int NO_RESULTS_AVAILABLE = -5000;
            public const int UNKNOWN_CLASS_NAME = -5001;
            public const int BAD_RESULT_INDEX = -5002;
            public const int BAD_FILE_PATH = -5003;
            public const int NO_MODEL = -5004;
            public const int BAD_MODEL = -5005;
            public const int NO_TRAINABLE_FILES_FOUND = -5006;
            public const int BAD_IMAGE_FORMAT = -5007;
        }
        #endregion

        /// <summary>
        /// Read by each classify call, so a change takes effect from the next call without
        /// reloading the model.
        /// </summary>
        public int MaxNumberOfResults
        {
            get
            {
                return _maxNumberOfResults;
            }
            set
            {
                _maxNumberOfResults = value;
            }
        }

        /// <summary>
        /// A named mutex is shared by every process on the machine that opens the same name, so
        /// model loading and first-time creation are serialised across processes as well as across
        /// instances; it starts unowned.
        /// </summary>
        private Mutex mut = new System.Threading.Mutex(false, "VRS_Classifier_init");
        /// <summary>
        /// Project configuration; its ProjectFile path is the model file that is loaded, created
        /// and watched for changes.
        /// </summary>
        private AutoProfileConfig _apcfg = new AutoProfileConfig();
        /// <summary>
        /// Category reported when there is no usable result or when the score does not exceed the
        /// caller's threshold.
        /// </summary>
        public const string unrecogClassName = "!recognized";
        /// <summary>
        /// Starts with no handle, setup pending and tracing on; no native work happens until the
        /// first classify call.
        /// </summary>
        public VrsClassify()
        {
            _needs_init = true;
            _trace = true;
            _hClassifier = 0;
            _maxNumberOfResults = 5;
            _VrsProfilePath = null;
            _AutoProfileBinSetFileName = null;
        }

        /// <summary>
        /// Makes sure _hClassifier holds a model that matches the current project file. If the
        /// file's write time differs from the saved one, the existing handle is destroyed. A
        /// missing handle is then created and, under the mutex, either loaded from the file or
        /// seeded with the handle's empty model, which is saved to create the file. Returns SUCCESS
        /// or throws.
        /// </summary>
        private int load_model_if_necessary()
        {
            int status = (int)Errors.SUCCESS;
            bool mutlocked = false;
            try
            {
                if (_hClassifier != 0)
                {
                    // reload the model if the proj file has been updated
                    DateTime projWriteTime = File.GetLastWriteTime(_apcfg.ProjectFile);
                    // Any difference, earlier or later, counts as an update. File.GetLastWriteTime
                    // does not throw for a missing file, so a deleted project file also forces a
                    // rebuild.
                    if (DateTime.Compare(projWriteTime, _savedProjWriteTime) != 0)
                    {
                        dispose_classifier_handle(ref _hClassifier);
                    }
                }
                if (_hClassifier == 0)
                {
                    // The handle is created before the mutex is taken; only the file access below
                    // is serialised.
                    get_classifier_handle(ref _hClassifier);
                    // Waits at most 60000 ms (60 seconds) for another holder to finish, then gives
                    // up with an exception.
                    if (!mut.WaitOne(60000))
                        throw new ToolkitException(this, Resources.AutoProfileLoadModelTimoutError);
                    // Recorded so that the finally block releases only a mutex this call actually
                    // acquired, including when a load failure throws.
                    mutlocked = true;
                    if (!File.Exists(_apcfg.ProjectFile)) // no model.  create one.
                    {
                        // The load from the not-yet-existing path is attempted and its status
                        // discarded; the save then writes the handle's current model to create the
                        // project file, and its status is discarded too.
                        status = vrs_classify_load_model(_hClassifier, _apcfg.ProjectFile);
                        status = (int)Errors.SUCCESS; // ignore BAD_FILE_PATH;
                        status = vrs_classify_save_model(_hClassifier, _apcfg.ProjectFile);
                        status = (int)Errors.SUCCESS;
                    }
                    else
                    {
                        // If an existing model file cannot be loaded, this throws with the native
                        // status as text.
                        status = vrs_classify_load_model(_hClassifier, _apcfg.ProjectFile);
                        if (status != (int)Errors.SUCCESS)
                        {
                            throw new ToolkitException(this, Resources.AutoProfileLoadModelFailedError, status.ToString());
                        }
                    }
                    // Read after any save above, so a model file written here does not trigger a
                    // reload on the next call.
                    _savedProjWriteTime = File.GetLastWriteTime(_apcfg.ProjectFile);
                }
            }
            finally
            {
                if (mutlocked)
                    mut.ReleaseMutex();
            }
            return status;
        }

        /// <summary>
        /// Classifies one image and reports only the top category as
        /// "Classifier:{name}:Score:{score}". The score is truncated to an int and must be strictly
        /// greater than classifierConfidenceThreshold. For example, 87.9 with threshold 80 gives
        /// "Classifier:Form:Score:87", while 80.6 with threshold 80 becomes 80 and yields the
        /// unrecognized name with score 80. Returns the last native status; failures to classify or
        /// to read the result throw.
        /// </summary>
        public int classify(string imageFileName, int classifierConfidenceThreshold, out string results)
        {
            int status = (int)Errors.SUCCESS;
            // Default output when setup returns an error or the engine returns no results: the
            // unrecognized name with score 0.
            results = makeClassifyResult(unrecogClassName, 0);
            status = self_init();
            if (status == (int)Errors.SUCCESS)
            {
                status = vrs_classify_classify(_hClassifier, imageFileName, _maxNumberOfResults);
                if (status != (int)Errors.SUCCESS)
                {
                    string msg = String.Format(Resources.AutoProfileClassifyFailedError, status);
                    traceout(msg);
                    throw new ToolkitException(this, msg, imageFileName);
                }
                int numberOfResults = 0;
                // This status is traced but not checked; when there are no results, it is the
                // value classify returns.
                status = vrs_classify_get_number_of_results(_hClassifier, out numberOfResults);
                traceout(String.Format("vrs_classify_get_number_of_results status: {0}, # results: {1}",
                        status, numberOfResults));
                if (numberOfResults > 0)
                {
                    // only output the first result.
                    int resultIndex = 0;
                    int bufferSize = 1024;
                    // The capacity matches the size passed to the native call, so the callee is
                    // never told it has more room than the StringBuilder holds.
                    StringBuilder buffer = new StringBuilder("", bufferSize);
                    float score = 0.0f;
                    status = vrs_classify_get_result(_hClassifier, resultIndex, buffer, bufferSize, out score);
                    if (status != (int)Errors.SUCCESS)
                    {
                        throw new ToolkitException(this, Resources.AutoProfileClassifyGetResultFailedError, status.ToString());
                    }
                    traceout(String.Format("vrs_classify_get_result status: {0}, category: {1}, score: {2}",
                        status, buffer, score));
                    // The cast truncates toward zero, so 0.99 becomes 0.
                    int nScore = (int)score;
                    if (nScore > classifierConfidenceThreshold)
                        results = makeClassifyResult(buffer.ToString(), nScore);
                    else
                        results = makeClassifyResult(unrecogClassName, nScore);
                }
            }
            return status;
        }

        /// <summary>
        /// Builds the fixed colon-separated format shared by every result classify produces; the
        /// category name is embedded as is.
        /// </summary>
        private string makeClassifyResult(string categoryName, int nScore)
        {
            return string.Format("Classifier:{0}:Score:{1}", categoryName, nScore);
        }

        /// <summary>
        /// Builds the profile path for a category by joining the configured profile folder with the
        /// name and appending ".cps"; for example, folder "Profiles" and "Form" give
        /// "Profiles\Form.cps". The folder is fetched from the native helper once and cached, but
        /// an empty answer is fetched again on the next call.
        /// </summary>
        public string ProfileFileNameFromClass(String categoryName)
        {
            if (String.IsNullOrEmpty(_VrsProfilePath))
            {
                int bufferSize = 1024;
                StringBuilder buffer = new StringBuilder(bufferSize);
                int status = APCFG_GetProfileFolderName(buffer, bufferSize);
                if (status != 0)
                {
                    throw new ToolkitException(this, Resources.AutoProfileGetProfilePathFailedError,
                            status.ToString());
                }
                this._VrsProfilePath = buffer.ToString();
            }
            // Path.Combine returns categoryName alone when it is an absolute path, in which case
            // the profile folder is ignored.
            string profileFileName = System.IO.Path.Combine(_VrsProfilePath, categoryName);
            profileFileName += ".cps";
            return profileFileName;
        }

        /// <summary>
        /// Returns the binarizer settings file name from the native helper, querying once and
        /// caching a non-empty result; a nonzero status throws.
        /// </summary>
        public string AutoProfileBinSetFileName()
        {
            if (String.IsNullOrEmpty(this._AutoProfileBinSetFileName))
            {
                int bufferSize = 1024;
                StringBuilder buffer = new StringBuilder(bufferSize);
                int status = APCFG_GetBinarizerSettingsFileName(buffer, bufferSize);
                if (status != 0)
                {
                    throw new ToolkitException(this, Resources.AutoProfileGetBinarizerSettingsFileNameError,
                            status.ToString());
                }
                this._AutoProfileBinSetFileName = buffer.ToString();
            }
            return this._AutoProfileBinSetFileName;
        }

        /// <summary>
        /// Loads a model file into a temporary handle and traces the class count and each class
        /// name to the console. Statuses are traced, not checked, and the last one is returned:
        /// that of the final name lookup, or of the class count when there are no classes. The
        /// handle is destroyed even if an exception occurs.
        /// </summary>
        public int dump_model(string modelFileName)
        {
            int status = (int)Errors.SUCCESS;
            int hClassifier = 0;
            try
            {
                get_classifier_handle(ref hClassifier);
                
                status = vrs_classify_load_model(hClassifier, modelFileName);
                traceout(String.Format("vrs_classify_load_model status: {0}, modelFileName: {1}",
                        status, modelFileName));

                int numberOfClasses = 0;
                status = vrs_classify_get_number_of_classes(hClassifier, out numberOfClasses);
                traceout(String.Format("vrs_classify_get_number_of_classes status: {0}, # classes: {1}",
                        status, numberOfClasses));

                // If the count is left at 0, the loop does not run.
                for (int classId = 0; classId < numberOfClasses; classId++)
                {
                    int bufferSize = 1024;
                    StringBuilder buffer = new StringBuilder("", bufferSize); 

                    status = vrs_classify_get_class_name(hClassifier, classId, buffer, bufferSize);
                    traceout(String.Format("vrs_classify_get_class_name status: {0}, class: {1}",
                        status, buffer));
                }
            }
            finally
            {
                dispose_classifier_handle(ref hClassifier);
            }
            return status;
        }
       
        /// <summary>
        /// Trains a fresh handle from the folder tree and saves it only when training succeeds;
        /// otherwise the train status is returned.
        /// </summary>
        public int retrain(string trainRootFolderName, string modelFileName)
        {
            int status = (int)Errors.SUCCESS;
            int hClassifier = 0;
            try
            {
               get_classifier_handle(ref hClassifier);

                // The handle starts empty, so the trained model comes only from the folder tree.
                // The shared classify handle is untouched and picks up the result only if it is
                // saved over the project file, whose new write time causes a reload.
                status = vrs_classify_train(hClassifier, trainRootFolderName);
                traceout(String.Format("vrs_classify_train status: {0}", status));
                // The early return still runs the finally block, so the handle is destroyed on
                // failure too.
                if (status != (int)Errors.SUCCESS)
                    return status;

                status = vrs_classify_save_model(hClassifier, modelFileName);
                traceout(String.Format("vrs_classify_save_model status: {0}, modelFileName: {1}",
                        status, modelFileName));
            }
            finally
            {
                dispose_classifier_handle(ref hClassifier);
            }
            return status;
        }

        /// <summary>
        /// Trains on the SDK's sample training folder, classifies one sample image with up to 5
        /// results, traces every result and saves the model to a fixed path. Every status is traced
        /// rather than checked, so later steps still run after a failure, and the save status is
        /// returned.
        /// </summary>
        public int self_test()
        {
            int status = (int)Errors.SUCCESS;
            int hClassifier = 0;
            try
            {
                get_classifier_handle(ref hClassifier);

                // train
                string trainingImagesFolder = @"C:\Program Files\Galtarix\Galtarix VRS SDK\classify\images\Train";
                status = vrs_classify_train(hClassifier, trainingImagesFolder);
                traceout(String.Format("vrs_classify_train status: {0}", status));

                // classify
                string testImageFileName = @"C:\Program Files\Galtarix\Galtarix VRS SDK\classify\images\Test\Northwest\Form5.tif";
                status = vrs_classify_classify(hClassifier, testImageFileName, 5);
                traceout(String.Format("vrs_classify_classify status: {0}", status));

                int numberOfResults = 0;
                status = vrs_classify_get_number_of_results(hClassifier, out numberOfResults);
                traceout(String.Format("vrs_classify_get_number_of_results status: {0}, # results: {1}",
                        status, numberOfResults));

                for (int resultIndex = 0; resultIndex < numberOfResults; resultIndex++)
                {
                    int bufferSize = 1024;
                    StringBuilder buffer = new StringBuilder("", bufferSize);
                    float score = 0.0f;

                    status = vrs_classify_get_result(hClassifier, resultIndex, buffer, bufferSize, out score);
                    traceout(String.Format("vrs_classify_get_result status: {0}, category: {1}, score: {2}",
                        status, buffer, score));
                }

                // persist model
                string modelFileName = @"C:\m.mdl";
                status = vrs_classify_save_model(hClassifier, modelFileName);
                traceout(String.Format("vrs_classify_save_model status: {0}, modelFileName: {1}",
                        status, modelFileName));
            }
            finally
            {
                dispose_classifier_handle(ref hClassifier);
            }
             return status;
        }

        /// <summary>
        /// Writes to standard output only while _trace is set; the constructor sets it to true.
        /// </summary>
        private void traceout(string msg)
        {
            if (_trace)
                Console.WriteLine(msg);
        }

        /// <summary>
        /// Creates a native handle into a variable that must be 0. A nonzero value throws before
        /// anything is created, so an existing handle is never overwritten. A create failure throws
        /// with the native status.
        /// </summary>
        private void get_classifier_handle(ref int hClassifier)
        {
            if (hClassifier != 0)
                throw new ToolkitException(this, Resources.AutoProfileClassifierInternalError);
            int status = vrs_classify_create(out hClassifier);
            traceout(String.Format("vrs_classify_create status: {0}",
                status));
            if (status != (int)Errors.SUCCESS)
                throw new ToolkitException(this, Resources.AutoProfileUnableToCreateClassifierHandle, status.ToString());
        }

        /// <summary>
        /// Destroys the handle and resets the variable to 0, so later checks see no handle. A zero
        /// value is a no-op, so a second call does nothing. If destroy fails, this throws and the
        /// variable keeps its value.
        /// </summary>
        private void dispose_classifier_handle(ref int hClassifier)
        {
            if (hClassifier != 0)
            {
                int status = vrs_classify_destroy(hClassifier);
                traceout(String.Format("vrs_classify_destroy status: {0}", status));
                if (status != (int)Errors.SUCCESS)
                    throw new ToolkitException(this, Resources.AutoProfileDisposeError, status.ToString());
                hClassifier = 0;
            }
        }

        /// <summary>
        /// One-time setup runs fnprelim and then parses the project config; the model check runs on
        /// every call once setup has succeeded.
        /// </summary>
        private int self_init()
        {
            int status = (int)Errors.SUCCESS;

            if (_needs_init)
            {
                // Prelim
                status = fnprelim();
                if (status == (int)Errors.SUCCESS)
                {
                    if (status == (int)Errors.SUCCESS)
                    {
                        // Parse Project File contents.
                        status = _apcfg.load();
                        if (status != (int)Errors.SUCCESS)
                        {
                            throw new ToolkitException(this, Resources.AutoProfileConfigLoadError, status.ToString());

                        }
                        _needs_init = false;
                    }
                }
            }

            // A non-success status reaches this point only when fnprelim fails; that status is
            // returned without loading the model, and setup is retried on the next call.
            if (status != (int)Errors.SUCCESS)
                return status;
            // Runs on every call after setup, so project file changes are noticed per
            // classification.
            status = load_model_if_necessary();
            return status;
        }
    }
}
