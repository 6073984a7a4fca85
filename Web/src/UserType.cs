/// <summary>
/// Two identical enums, each mapping RegisterUser to 0 and Others to 1.
/// </summary>
public enum UserType
{
    RegisterUser = 0,
    Others = 1,
}

public enum UserType1
{
    RegisterUser = 0,
    Others = 1,
}
