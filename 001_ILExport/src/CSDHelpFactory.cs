/*
 * Empty factory type that CSDHelp names as its config factory.
 */
using UnityEngine;
using Core;

public class CSDHelpFactory : ConfigFactory<CSDHelpFactory>
{
}
