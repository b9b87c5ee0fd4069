using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;

namespace GaltarixDLL.My
{
    [EditorBrowsable(EditorBrowsableState.Never), GeneratedCode("MyTemplate", "8.0.0.0")]
    internal class MyComputer : Microsoft.VisualBasic.Devices.Computer
    {
        [DebuggerHidden, EditorBrowsable(EditorBrowsableState.Never)]
        public MyComputer()
        {
        }
    }
}
