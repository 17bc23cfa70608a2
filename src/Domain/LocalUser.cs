namespace Melteria.Masterdata.LocalUser;

/// <summary>
/// A user of the identity service as this module keeps it; its Id is the identity user's id.
/// </summary>
public class LocalUser : MasterdataEntity
{
    public string? Name { get; set; }

    public string UserName { get; set; }

    public string? Surname { get; set; }

    public string? Email { get; set; }

    public bool IsActive { get; set; }

    public List<string> Roles { get; set; } = new();

    public List<Guid> BranchIds { get; set; } = new();
}

public class LocalUserLog : MasterdataEntity
{
    public Guid UserId { get; set; }

    public string UserName { get; set; }

    public string Action { get; set; }

    public DateTime CreationTime { get; set; }
}
