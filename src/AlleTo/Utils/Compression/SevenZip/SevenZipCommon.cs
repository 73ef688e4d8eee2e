/*
 * Declares four coder contracts: progress reporting with input and output sizes, setting encoder
 * or decoder properties, and writing coder properties to a stream.
 */
using System;
using System.IO;

namespace AlleTo.Utils.Compression.SevenZip

{
	public interface ICodeProgress
	{
		/// <summary>
		/// Both sizes are 64-bit, so values past the 32-bit range fit.
		/// </summary>
		void SetProgress(Int64 inSize, Int64 outSize);
	}
	
	public interface ISetCoderProperties
	{
		void SetCoderProperties(CoderPropID[] propIDs, object[] properties);
	}
	
	public interface ISetDecoderProperties
	{
		void SetDecoderProperties(Byte[] properties);
	}

	public interface IWriteCoderProperties
	{
		void WriteCoderProperties(System.IO.Stream outStream);
	}
}
