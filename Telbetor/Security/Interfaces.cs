namespace Telbetor.Security;

/// <summary>
/// Validate user credentials
/// </summary>
/// <param name="credentials">User credentials</param>
/// <returns>True - user is recognized, False - user isn't recognized</returns>
public delegate bool ValidateUserCredentials(UserCredentials credentials);

/// <summary>
/// Validate integer value fits the validation rule
/// </summary>
/// <param name="value">Value to validate</param>
/// <returns>True - validation success, False - validation error</returns>
public delegate bool ValidateInt(int value);

/// <summary>
/// Validate double value fits the validation rule
/// </summary>
/// <param name="value">Value to validate</param>
/// <returns>True - validation success, False - validation error</returns>
public delegate bool ValidateDecimal(double value);


/// <summary>
/// Validate char value fits the validation rule.
/// Initial use is to remove chars prohibited for a password as it is typed
/// </summary>
/// <param name="character">char</param>
/// <returns>True - validation success, False - validation error</returns>
public delegate bool ValidateChar(char character);

/// <summary>
/// Validate string value fits the validation rule
/// </summary>
/// <param name="value">string</param>
/// <returns>True - validation success, False - validation error</returns>
public delegate bool ValidateString(string value);
