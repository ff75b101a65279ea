/*
 * Exception type that carries only a message for file-processing errors.
 */
using System;

namespace Planet.Tools.FileProcessing
{
    public class FileProcessorException : Exception
    {
        public FileProcessorException(string message) : base(message)
        {
        }
    }
}
