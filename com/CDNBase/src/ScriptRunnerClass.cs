// The program's own COM library CDNBase, written from its .NET callers: the script runner (no script engine here).
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace CDNBase
{
    /// <summary>
    /// Running scripts needs a JScript/VBScript engine, which this environment lacks: the runner keeps the code and
    /// the named objects and refuses to run them.
    /// </summary>
    [ProgId("CDNBase.ScriptRunner")]
    public class ScriptRunnerClass : ScriptRunner
    {
        private readonly Dictionary<string, object> _objects = new Dictionary<string, object>();
        private readonly StringBuilder _code = new StringBuilder();

        public string Language { get; set; } = "JScript";

        public void AddCode(string Code)
        {
            _code.AppendLine(Code);
        }

        public void AddObject(string Name, object Object)
        {
            _objects[Name] = Object;
        }

        public object GetObject(string Name)
        {
            object value;
            return _objects.TryGetValue(Name, out value) ? value : null;
        }

        public object Eval(string Expression, object Parameters)
        {
            throw NoEngine();
        }

        public void ExecuteStatment(string Statement)
        {
            throw NoEngine();
        }

        private COMException NoEngine()
        {
            return Db.Error("Brak silnika skryptów " + Language + " w tym środowisku.");
        }
    }

    /// <summary>Parameters a printout's script gets and gives back (stop saving, edit mode, automatic run).</summary>
    [ProgId("CDNBase.ParametryAutoWykonFunDod")]
    public class ParametryAutoWykonFunDodClass : ParametryAutoWykonFunDod
    {
        public int PrzerwijZapis { get; set; }
        public int TrybEdycji { get; set; }
        public int UruchomienieAutomatyczne { get; set; }
    }
}
