/*
 * Exception that pairs its message with a TestShellAPIErrorCode; the shorter constructors chain
 * down to the two-argument one.
 */
using ValraLor.Contracts.ResourceManagement;
using System;
namespace TestShellAPICore
{
    public class TestShellAPIException : Exception
    {
        /// <summary>
        /// Set only by the constructor; it is General when no code is passed.
        /// </summary>
        public TestShellAPIErrorCode ErrorCode { get; private set; }

        public TestShellAPIException() : this(string.Empty)
        {

        }

        public TestShellAPIException(string message) : this(message, TestShellAPIErrorCode.General)
        {

        }

        public TestShellAPIException(string message, TestShellAPIErrorCode errorCode) : base(message)
        {
            ErrorCode = errorCode;
        }
    }
}
