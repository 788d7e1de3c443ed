using System;
using System.Collections.Generic;
using System.Globalization;

namespace Galtarix.OmniPageCSDK.IproPlus.JobDesign.BuiltIn
{
    /// <summary>
    /// A page index. A negative value counts from the last page: -1 is the last page.
    /// </summary>
    public class Index : ICloneable
    {
        public int Value { get; set; }

        public static Index Parse(string value)
        {
            return new Index { Value = int.Parse(value, NumberStyles.Integer, CultureInfo.InvariantCulture) };
        }

        public object Clone()
        {
            return MemberwiseClone();
        }

        public override string ToString()
        {
            return Value.ToString(CultureInfo.InvariantCulture);
        }

        public override bool Equals(object obj)
        {
            Index other = obj as Index;
            return other != null && other.Value == Value;
        }

        public override int GetHashCode()
        {
            return Value;
        }
    }

    /// <summary>
    /// Pages of a source file, given by their indices in it.
    /// </summary>
    public class FileIndices
    {
        public string File { get; set; }

        public List<Index> Pages { get; set; } = new List<Index>();
    }

    /// <summary>
    /// An input file and the pages to load from it (all pages when none is given).
    /// </summary>
    public class FilePages
    {
        public string Name { get; set; }

        public ClonableList<int> Pages { get; set; } = new ClonableList<int>();
    }

    /// <summary>
    /// A list that copies itself; saved jobs hold the pages of their inputs in it.
    /// </summary>
    public class ClonableList<T> : List<T>, ICloneable
    {
        public ClonableList()
        {
        }

        public ClonableList(IEnumerable<T> items)
            : base(items)
        {
        }

        public object Clone()
        {
            return new ClonableList<T>(this);
        }
    }

    /// <summary>
    /// An error of an execution: its code and its text.
    /// </summary>
    public class ExecutionError
    {
        public int Error { get; set; }

        public string ErrorString { get; set; }

        public override string ToString()
        {
            return ErrorString ?? "";
        }
    }

    /// <summary>
    /// The OCR service's reply to a job: per job item (in the order of the request) its start error,
    /// its runtime errors with their descriptions and its response XML; and the job's start error.
    /// </summary>
    public class OPServiceMessage
    {
        public int StartError { get; set; }

        public int[] StartErrors { get; set; }

        public int[][] RuntimeErrors { get; set; }

        public string[][][] RuntimeErrorDescriptions { get; set; }

        public string[] ResponseXML { get; set; }
    }
}
