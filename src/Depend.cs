/*
 * Holds a type and an integer level, both stored unchanged from the constructor.
 */
using System;
public class Depend
{
    public Type controll;
    public int level;

    public Depend(Type controllerType, int requiredLevel)
    {
        controll = controllerType;
        level = requiredLevel;
    }
}
