// Animator parameter names.
public static class PlayerAnimatorString
{
    public const string RoleI = "RoleI";
}
