/*
 * Exception whose message ends with the text of a parameters object, so a failed call is reported
 * with the arguments it received. Each public constructor calls ToString on that object, so it
 * must not be null.
 */
using System;
using System.Runtime.Serialization;

namespace NetSuiteEntities {
    [Serializable]
    public class NsDalException : Exception {
        public NsDalException(object methodParameters) : base($"Parameters: {methodParameters.ToString()}") {}
        /// <summary>
        /// For message "Timeout" and parameters whose ToString gives "id=5", Message becomes
        /// "Timeout - Parameters: id=5".
        /// </summary>
        public NsDalException(string message, object methodParameters) : base($"{message} - Parameters: {methodParameters.ToString()}") {}

        public NsDalException(object methodParameters, Exception inner) : base($"See inner exception! - Parameters: {methodParameters.ToString()}", inner) {}

        public NsDalException(string message, object methodParameters, Exception inner) : base($"{message} - Parameters: {methodParameters.ToString()}", inner) {}
        protected NsDalException(
            SerializationInfo info,
            StreamingContext context) : base(info, context) {}
    }
}
