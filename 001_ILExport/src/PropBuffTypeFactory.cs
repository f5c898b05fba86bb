/*
 * Empty config factory paired with PropBuffType through BaseConfig.
 */
using Core;

public class PropBuffTypeFactory : ConfigFactory<PropBuffTypeFactory>
{
}
