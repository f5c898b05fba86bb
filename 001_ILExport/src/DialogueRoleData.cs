/*
 * Config record holding a role's translated name and a prefab path string.
 */
using Core;

public class DialogueRoleData : BaseConfig<DialogueRoleData, DialogueRoleDataFactory>
{
    private readonly string t_name;

    public readonly string t_prefUrl;

    public string Name => Language.Trans("##" + t_name);
}
