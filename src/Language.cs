/// <summary>
/// Enumerates two language choices: Default (value 0) and EN_US (value 1).
/// </summary>
public enum Language
{
	Default,
	EN_US
};
