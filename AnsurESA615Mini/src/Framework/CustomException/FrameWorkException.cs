using System;


namespace AnsurESA615Mini.Framework.CustomException
{
    /// <summary>
    /// Carries its own message and codes in fields, not in the base Message; callers must read
    /// ExceptionMessage and ExceptionCode to get them.
    /// </summary>
    public class FrameWorkException : ApplicationException
    {
        #region Variable
        /// <summary>
        /// variable to store Error info 
        /// </summary>
        private string _strException;

        /// <summary>
        /// variable to store custom error codes 
        /// </summary>
        private int _intExceptionCode;
        /// <summary>
        /// variable to store excpetion code
        /// </summary>
        private string _strExceptionCode;
        #endregion

        #region Constructors
        /// <summary>
        /// Holds 0 when the exception was built with one of the constructors that take no int code.
        /// </summary>
        public int ExceptionCode
        {
            get { return _intExceptionCode; }
        }

        /// <summary> 
        /// Constructor method ExceptionMessage 
        /// </summary>
        /// <param name="strExceptionMessage"></param>
        public FrameWorkException(string strExceptionMessage)
        {
            _strException = strExceptionMessage;
        }

        /// <summary> 
        /// Constructor method ExceptionMessage 
        /// </summary>
        /// <param name="ErrorCode"></param>
        /// <param name="strExceptionMessage"></param>
        public FrameWorkException(int ErrorCode, string strExceptionMessage)
        {
            _intExceptionCode = ErrorCode;
            _strException = strExceptionMessage;
        }

        /// <summary> 
        /// Constructor method ExceptionMessage 
        /// </summary>
        /// <param name="strExceptionCode"></param>
        /// <param name="strExceptionMessage"></param>
        public FrameWorkException(string strExceptionCode, string strExceptionMessage)
        {
            // The text code goes in its own field, which nothing shown here reads back, so
            // ExceptionCode stays 0 for this constructor.
            _strExceptionCode = strExceptionCode;
            _strException = strExceptionMessage;
        }

        /// <summary> 
        /// Constructor method ExceptionMessage 
        /// </summary>
        /// <param name="ErrorCode"></param>
        public FrameWorkException(int ErrorCode)
        {
            // ExceptionMessage stays null for this constructor, and the base Message holds only
            // the default text.
            _intExceptionCode = ErrorCode;
        }

        #endregion

        #region Properties
        /// <summary>
        /// To get Error Message 
        /// </summary>
        public string ExceptionMessage
        {
            get { return _strException; }
        }
        #endregion
    }
}
