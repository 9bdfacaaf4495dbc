/*
 * Base contract: Initialize, per-frame Update, Draw and pixel Size for every creature and item.
 */
using SFML.Graphics;
using SFML.System;

public abstract class GameObject : Transformable
{
    public abstract void Initialize();
    public abstract void Update(float t);
    public abstract void Draw(RenderWindow window); 
    public abstract IntRect Size { get;}
}
