using System;

/// <summary>
/// Sqlite exception.
/// </summary>
public class SqliteException : Exception
{
	/// <summary>
	/// Initializes a new instance of the <see cref="SqliteException"/> class.
	/// </summary>
	/// <param name='message'>
	/// Message.
	/// </param>
	public SqliteException (string message) : base(message)
	{
	}
}
