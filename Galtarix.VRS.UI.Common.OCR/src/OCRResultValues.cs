namespace Galtarix.VRS.UI.Common.OCR
{
    // Holds field value from OCR engine
    public class OCRResultValues
    {

        // type of object to store string values
        public string[] TextValues {

            get {
                return _textValues;
            }

            set {
                _textValues = value;
            }
        }

        private string[] _textValues;

        // list of confidence values for each hypothesis result value
        public int[] ConfidenceValues {
            
            get {
                return _confidence;
            }
            
            set {
                _confidence = value;
            }
        }
        
        private int[] _confidence;

        /// <summary>
        /// The two arrays are stored as given, not copied or checked: callers keep them
        /// index-aligned, so ConfidenceValues[i] scores TextValues[i], and equal lengths are not
        /// enforced.
        /// </summary>
        public OCRResultValues(string[] textValues, int[] confidences)
        {
            _textValues = textValues;
            _confidence = confidences;
        }

        /// <summary>
        /// Leaves both arrays null until the setters are used.
        /// </summary>
        public OCRResultValues()
        {
        }
    }
}
