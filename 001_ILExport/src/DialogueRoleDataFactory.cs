/*
 * Factory type that DialogueRoleData names as its BaseConfig partner.
 */
using Core;

public class DialogueRoleDataFactory : ConfigFactory<DialogueRoleDataFactory>
{
}
