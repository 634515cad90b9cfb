// Stand-in for the host web framework: only the members that the project calls.
namespace Welririx.Core
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    public enum ResultSeverity { Severe }

    public class Result
    {
        private readonly List<string> m_Messages = new();

        public static readonly Result Success = new();

        private Result() { }

        public Result(object source, long code, ResultSeverity severity, string message)
        {
            m_Messages.Add(message);
        }

        public bool IsSuccess => m_Messages.Count == 0;

        public static Result operator +(Result left, Result right)
        {
            Result result = new();
            result.m_Messages.AddRange(left.m_Messages.Concat(right.m_Messages));
            return result;
        }

        public override string ToString() => IsSuccess ? "Success" : string.Join("; ", m_Messages);
    }

    public static class ServerApplication
    {
        public static readonly LocalStrings Strings = new();
    }

    /// <summary>
    /// Read from LocalStrings.txt (key=text) beside the application
    /// </summary>
    public class LocalStrings
    {
        private readonly Dictionary<string, string> m_Strings = File.ReadLines(Path.Combine(AppContext.BaseDirectory, "LocalStrings.txt"))
            .Select(line => line.Split('=', 2)).ToDictionary(pair => pair[0], pair => pair[1]);

        public string LoadLocalString(string key) => m_Strings[key];
    }
}

namespace Welririx.Core.Security
{
    public class User
    {
        private readonly int[] m_AccessIds;

        public User(params int[] accessIds) => m_AccessIds = accessIds;

        public bool HasAccess(int accessId) => System.Array.IndexOf(m_AccessIds, accessId) >= 0;
    }
}

namespace Welririx.Core.Utilities
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class ComponentList
    {
        private readonly Dictionary<string, object> m_Components = new();

        /// <summary>
        /// Creates the component whose full type name is the moniker
        /// </summary>
        public void Add(string moniker, string id) => m_Components[id] = Activator.CreateInstance(
            AppDomain.CurrentDomain.GetAssemblies().Select(assembly => assembly.GetType(moniker)).First(type => type != null));

        public object GetByID(string id) => m_Components.GetValueOrDefault(id);
    }
}

namespace Welririx.Escape
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// A database whose tables keep their rows in memory, keyed from 1 up
    /// </summary>
    public static class Database
    {
        private static readonly Dictionary<string, SortedDictionary<int, object>> m_Tables = new();

        private static SortedDictionary<int, object> Table(string table)
        {
            m_Tables.TryAdd(table, new());
            return m_Tables[table];
        }

        public static IReadOnlyDictionary<int, object> Rows(string table) => Table(table);

        public static int Insert(string table, object row)
        {
            int key = Table(table).Keys.LastOrDefault() + 1;
            Table(table)[key] = row;
            return key;
        }

        /// <summary>
        /// False when no row has the key
        /// </summary>
        public static bool Update(string table, int key, object row)
        {
            bool found = Table(table).ContainsKey(key);
            if (found)
            {
                Table(table)[key] = row;
            }
            return found;
        }
    }
}

namespace Welririx.UI.Web
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Welririx.Core;
    using Welririx.Core.Security;
    using Welririx.Core.Utilities;

    public enum PageValidationMode { Full }

    public abstract class VisualApplet
    {
        private readonly Dictionary<string, object> m_State = new();

        protected abstract string PageUrl { get; }

        protected string PagePath => Path.TrimEndingDirectorySeparator(AppContext.BaseDirectory);

        protected User CurrentUser { get; private set; }

        protected ComponentList CompList { get; } = new();

        protected PageValidationMode PageValidationMode { get; set; }

        protected bool IsClean { get; set; }

        public string ViewPage { get; private set; }

        public string ViewTabTitle { get; private set; }

        public IReadOnlyDictionary<string, object> State => m_State;

        /// <summary>
        /// Opens the applet for a user as the host does
        /// </summary>
        public Result Open(User user)
        {
            CurrentUser = user;
            Result result = Result.Success;
            result += SetDefaultValues();
            result += InitialLoad();
            result += InitView();
            return result;
        }

        public void Close() => CleanUpStateSettings();

        public abstract Result InitView();

        public abstract Result DefaultSaveRule();

        protected virtual Result SetDefaultValues() => Result.Success;

        protected virtual Result InitialLoad() => Result.Success;

        protected virtual void CleanUpStateSettings() { }

        protected Result SetViewPage(string path)
        {
            if (!File.Exists(path))
            {
                return new Result(this, 0, ResultSeverity.Severe, "No view page at " + path);
            }
            ViewPage = path;
            return Result.Success;
        }

        protected Result SetViewTabTitle(string title)
        {
            ViewTabTitle = title;
            return Result.Success;
        }

        protected void SaveStateValue(string key, object value) => m_State[key] = value;

        protected object GetStateValue(string key) => m_State.GetValueOrDefault(key);

        protected void ClearStateValue(string key) => m_State.Remove(key);
    }
}
