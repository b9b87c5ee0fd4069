using System;

namespace Galtarix.Eclipse.Base
{
    // It has to be public because exporter side needs to throw event with this type argument
    public class ProgressChangedEventArgs : EventArgs
    {
        // Progress change percentage
        private double _percent;

        // Files processed so far
        private int _filesDone;

        public double Percent
        {
            get
            {
                return _percent;
            }

            // The setter is private, so the percentage is fixed once the constructor runs and
            // event handlers can only read it.
            private set
            {
                _percent = value;
            }
        }

        public int FilesDone
        {
            get
            {
                return _filesDone;
            }
        }

        /// <summary>
        /// No range check is made: percent and filesDone are stored exactly as passed, so a raiser
        /// must keep them meaningful itself.
        /// </summary>
        public ProgressChangedEventArgs(double percent, int filesDone)
        {
            Percent = percent;
            _filesDone = filesDone;
        }
    }
}
