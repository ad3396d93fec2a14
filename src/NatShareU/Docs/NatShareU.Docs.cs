using System;

namespace NatShareU.Docs {
    
    /// <summary>
    /// NatShare class documentation.
    /// </summary>
    public sealed class DocAttribute : Attribute {
        /// <summary>
        /// The constructors store nothing. The keys exist only as attribute arguments in metadata,
        /// and these attributes add no behaviour at run time.
        /// </summary>
        public DocAttribute (string descriptionKey) {}
        public DocAttribute (string summaryKey, string descriptionKey) {}
    }
    
    /// <summary>
    /// NatShare code snippet.
    /// </summary>
    public sealed class CodeAttribute : Attribute {
        public CodeAttribute (string key) {}
    }
    
    /// <summary>
    /// NatShare reference links.
    /// </summary>
    public sealed class RefAttribute : Attribute {
        public RefAttribute (params string[] keys) {}
    }
}
