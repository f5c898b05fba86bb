/*
 * Empty factory class that HeadDecoration names as its BaseConfig factory type.
 */
using Core;

public class HeadDecorationFactory : ConfigFactory<HeadDecorationFactory>
{

}
