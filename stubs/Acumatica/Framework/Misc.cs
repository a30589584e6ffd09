// Part of a plain in-memory stand-in for the Acumatica host (framework part), not the real framework.
// Enumerations, exceptions, static helpers (trace, messages, long operations, screen scope,
// graph helpers), field state, and the host settings of the headless host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace PX.Data
{
    /// <summary>
    /// Only Warning and Error exist in this stub; Acumatica's PXErrorLevel has further levels, such
    /// as Undefined and the row-level ones.
    /// </summary>
    public enum PXErrorLevel { Warning, Error }

    public enum PXPersistingCheck { Null, NullOrBlank, Nothing }

    /// <summary>
    /// Acumatica's PXEntryStatus also has InsertedDeleted and Held, which this stub lacks.
    /// </summary>
    public enum PXEntryStatus { Notchanged, Updated, Inserted, Deleted }

    public enum PXDBOperation { Update, Insert, Delete }

    [Flags]
    public enum PXUIVisibility { Visible = 1, SelectorVisible = 3 }

    public enum PXCacheRights { Select }

    public enum PXConfirmationType { Always }

    public enum MergeMethod { Append }

    public enum WebDialogResult { OK, Cancel, Yes, No }

    public enum MessageButtons { YesNo }

    public class PXException : Exception
    {
        public PXException(string message) : base(message)
        {
        }
    }

    public class PXSetPropertyException : PXException
    {
        public PXSetPropertyException(string message) : this(message, PXErrorLevel.Error)
        {
        }

        public PXSetPropertyException(string message, PXErrorLevel errorLevel) : base(message)
        {
            ErrorLevel = errorLevel;
        }

        public PXErrorLevel ErrorLevel { get; }
    }

    public class PXSetPropertyException<TField> : PXSetPropertyException where TField : IBqlField
    {
        public PXSetPropertyException(string message) : base(message)
        {
        }

        public PXSetPropertyException(string message, PXErrorLevel errorLevel) : base(message, errorLevel)
        {
        }
    }

    public class PXArgumentException : PXException
    {
        public PXArgumentException() : base("The argument is not valid.")
        {
        }
    }

    /// <summary>Host hook (not Acumatica API): settings of the headless host.</summary>
    public static class PXHostSettings
    {
        /// <summary>User name of new graphs' Accessinfo.</summary>
        public static string UserName { get; set; } = "admin";

        /// <summary>User ID stamped into the created-by and last-modified-by fields.</summary>
        public static Guid UserID { get; set; } = new Guid("b5344897-037e-4d58-b5c3-1bdfd0f47bf9");

        /// <summary>Business date of new graphs' Accessinfo; null means today.</summary>
        public static DateTime? BusinessDate { get; set; }

        /// <summary>Answer of PXFilter.AskExt() dialogs.</summary>
        public static WebDialogResult AskExtAnswer { get; set; } = WebDialogResult.Cancel;

        /// <summary>Answer of PXView.Ask() message boxes.</summary>
        public static WebDialogResult AskAnswer { get; set; } = WebDialogResult.No;

        public static void Reset()
        {
            UserName = "admin";
            UserID = new Guid("b5344897-037e-4d58-b5c3-1bdfd0f47bf9");
            BusinessDate = null;
            AskExtAnswer = WebDialogResult.Cancel;
            AskAnswer = WebDialogResult.No;
        }
    }

    public static class PXTrace
    {
        public static void WriteInformation(string message) => Write("Information", message);

        public static void WriteWarning(string message) => Write("Warning", message);

        public static void WriteError(string message) => Write("Error", message);

        private static void Write(string level, string message)
        {
            // Messages go to the standard error stream in this stub; Acumatica writes them to its
            // trace log.
            Console.Error.WriteLine($"[PXTrace {level}] {message}");
        }
    }

    public static class PXMessages
    {
        /// <summary>
        /// Both methods return the text untranslated in this stub, and the second only formats it;
        /// Acumatica looks the text up for the current locale.
        /// </summary>
        public static string LocalizeNoPrefix(string message) => message;

        public static string LocalizeFormatNoPrefix(string message, params object[] args) => string.Format(message, args);
    }

    /// <summary>Runs the operation at once, on the calling thread; its exceptions reach the caller.</summary>
    public static class PXLongOperation
    {
        public static void StartOperation(PXGraph graph, Action method)
        {
            // Acumatica starts the delegate in the background and records its errors on the long
            // operation instead of throwing them to the caller.
            method();
        }
    }

    /// <summary>Sets the screen ID stamped into created/modified-by-screen fields while it is open.</summary>
    public class PXScreenIDScope : IDisposable
    {
        [ThreadStatic]
        private static string current;

        private readonly string previous;
        private bool disposed;

        public PXScreenIDScope(string screenID)
        {
            previous = current;
            current = screenID;
        }

        internal static string CurrentScreenID => current;

        public void Dispose()
        {
            if (!disposed)
            {
                disposed = true;
                current = previous;
            }
        }
    }

    public class PXStringState
    {
        public object Value { get; set; }
        public string FieldName { get; set; }
        public int? Length { get; set; }
        public string[] AllowedValues { get; set; }
        public string[] AllowedLabels { get; set; }
        public bool MultiSelect { get; set; }

        /// <summary>
        /// isUnicode, isKey, required, inputMask, exclusiveValues, defaultValue and neutralLabels
        /// are ignored here, and MultiSelect is only copied from a previous state; Acumatica's
        /// PXStringState keeps these settings.
        /// </summary>
        public static PXStringState CreateInstance(object state, int? length, bool? isUnicode, string fieldName, bool? isKey, int? required,
            string inputMask, string[] allowedValues, string[] allowedLabels, bool? exclusiveValues, string defaultValue, string[] neutralLabels)
        {
            PXStringState previous = state as PXStringState;
            return new PXStringState
            {
                Value = previous != null ? previous.Value : state,
                FieldName = fieldName ?? previous?.FieldName,
                Length = length ?? previous?.Length,
                AllowedValues = allowedValues ?? previous?.AllowedValues,
                AllowedLabels = allowedLabels ?? previous?.AllowedLabels,
                MultiSelect = previous?.MultiSelect ?? false,
            };
        }
    }

    public class PXViewInfo
    {
        public string Name { get; internal set; }
        public string DisplayName { get; internal set; }
        public PXCacheInfo Cache { get; internal set; }
    }

    public class PXCacheInfo
    {
        public Type CacheType { get; internal set; }

        public string Name { get; internal set; }

        public string DisplayName { get; internal set; }
    }

    public static class GraphHelper
    {
        /// <summary>The rows of type T: the item of that type of each PXResult, or the item itself.</summary>
        public static IEnumerable<T> RowCast<T>(this IEnumerable source)
        {
            foreach (object item in source)
            {
                if (item is PXResult result)
                {
                    foreach (object part in result.Items)
                    {
                        if (part is T typed)
                        {
                            yield return typed;
                            break;
                        }
                    }
                }
                else if (item is T typed)
                {
                    yield return typed;
                }
            }
        }

        /// <summary>Presses the graph's Save action (saves the graph when it has none).</summary>
        public static void PressSave(this PXActionCollection actions)
        {
            PXAction save = actions.All.FirstOrDefault(IsSave);
            if (save != null)
            {
                save.Press();
            }
            else
            {
                actions.Graph.Persist();
            }
        }

        public static void PressButton(this PXAction action)
        {
            action.Press();
        }

        public static List<PXViewInfo> GetGraphViews(Type graphType, bool includeHidden)
        {
            List<PXViewInfo> views = new List<PXViewInfo>();
            foreach (FieldInfo field in PXGraph.ViewFields(graphType))
            {
                if (!includeHidden && field.GetCustomAttribute<PXHiddenAttribute>() != null)
                {
                    continue;
                }
                Type dac = ViewItemType(field.FieldType);
                if (dac == null)
                {
                    continue;
                }
                DacInfo info = DacInfo.Get(dac);
                views.Add(new PXViewInfo
                {
                    Name = field.Name,
                    DisplayName = field.GetCustomAttribute<PXViewNameAttribute>()?.Name ?? field.Name,
                    Cache = new PXCacheInfo { CacheType = dac, Name = dac.FullName, DisplayName = info.DisplayName },
                });
            }
            return views;
        }

        private static bool IsSave(PXAction action)
        {
            for (Type t = action.GetType(); t != null; t = t.BaseType)
            {
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(PXSave<>))
                {
                    return true;
                }
            }
            return false;
        }

        private static Type ViewItemType(Type viewType)
        {
            for (Type t = viewType; t != null; t = t.BaseType)
            {
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(PXSelectBase<>))
                {
                    return t.GetGenericArguments()[0];
                }
            }
            return null;
        }
    }

    public static class PXSiteMap
    {
        /// <summary>Screen metadata; the in-memory host has none (ScreenUtils.ScreenInfo.TryGet gives null).</summary>
        public class ScreenInfo
        {
            public Dictionary<string, PX.Data.Description.PXViewDescription> Containers { get; } = new Dictionary<string, PX.Data.Description.PXViewDescription>();
        }
    }
}

namespace PX.Data.Description
{
    public class PXViewDescription
    {
        public FieldInfo[] Fields { get; set; } = new FieldInfo[0];
    }

    public class FieldInfo
    {
        public string FieldName { get; set; }
    }
}
