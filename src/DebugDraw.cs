/*
 * Debug helpers that draw lines, rectangle outlines and filled rectangles straight into the given
 * RenderWindow. Each call builds fresh vertex arrays or a RectangleShape and draws it immediately,
 * so the result lasts only for the frame it is drawn in and has to be issued between the window's
 * clear and display.
 */
using SFML.Graphics;
using SFML.System;

public static class DebugDraw
{
    public static void DrawLine(Vector2f startPoint, Vector2f endPoint, Color color, RenderWindow window)
    {
        // Two vertices drawn as PrimitiveType.Lines make one segment, and with the same color at
        // both ends it is a single solid color.
        Vertex[] line = { new Vertex(startPoint, color), new Vertex(endPoint, color) };
        window.Draw(line, 0, 2, PrimitiveType.Lines);
    }

    /// <summary>
    /// The outline is drawn as four separate segments, each with its own draw call: the left edge,
    /// the top, the right edge and the bottom. Position is the top-left corner, so (10, 20) with
    /// width 30 and height 40 spans (10, 20) to (40, 60).
    /// </summary>
    public static void DrawRectOutline(Vector2f position, int width, int height, Color color, RenderWindow window)
    {
        Vector2f leftBottom = new Vector2f(position.X, position.Y + height);
        Vector2f leftTop = new Vector2f(position.X, position.Y);
        Vector2f rightTop = new Vector2f(position.X + width, position.Y);
        Vector2f rightBottom = new Vector2f(position.X + width, position.Y + height);

        Vertex[] topLeftLine = { new Vertex(leftBottom, color), new Vertex(leftTop, color) };
        window.Draw(topLeftLine, 0, 2, PrimitiveType.Lines);

        Vertex[] topLine = { new Vertex(leftTop, color), new Vertex(rightTop, color) };
        window.Draw(topLine, 0, 2, PrimitiveType.Lines);

        Vertex[] topRigthLine = { new Vertex(rightTop, color), new Vertex(rightBottom, color) };
        window.Draw(topRigthLine, 0, 2, PrimitiveType.Lines);

        Vertex[] bottomLine = { new Vertex(rightBottom, color), new Vertex(leftBottom, color) };
        window.Draw(bottomLine, 0, 2, PrimitiveType.Lines);
    }

    public static void DrawRectOutline(FloatRect floatRect, Color color, RenderWindow window)
    {
        // Draws the same four segments as the integer overload, but takes the corner and float
        // size from the FloatRect, so fractional sizes are kept.
        Vector2f position = new Vector2f(floatRect.Left, floatRect.Top);
        float width = floatRect.Width;
        float height = floatRect.Height;

        Vector2f leftBottom = new Vector2f(position.X, position.Y + height);
        Vector2f leftTop = new Vector2f(position.X, position.Y);
        Vector2f rightTop = new Vector2f(position.X + width, position.Y);
        Vector2f rightBottom = new Vector2f(position.X + width, position.Y + height);

        Vertex[] topLeftLine = { new Vertex(leftBottom, color), new Vertex(leftTop, color) };
        window.Draw(topLeftLine, 0, 2, PrimitiveType.Lines);

        Vertex[] topLine = { new Vertex(leftTop, color), new Vertex(rightTop, color) };
        window.Draw(topLine, 0, 2, PrimitiveType.Lines);

        Vertex[] topRigthLine = { new Vertex(rightTop, color), new Vertex(rightBottom, color) };
        window.Draw(topRigthLine, 0, 2, PrimitiveType.Lines);

        Vertex[] bottomLine = { new Vertex(rightBottom, color), new Vertex(leftBottom, color) };
        window.Draw(bottomLine, 0, 2, PrimitiveType.Lines);
    }
    public static void DrawRectangle(Vector2f position, int width, int height, Color color, RenderWindow window)
    {
        // The integer width and height become a float size, and the shape is filled with no
        // outline.
        RectangleShape rect = new RectangleShape(new Vector2f(width, height));
        // Устанавливаем положение прямоугольника
        rect.Position = position;

        // Устанавливаем цвет заливки прямоугольника
        rect.FillColor = color;

        // Отрисовываем прямоугольник на экране
        window.Draw(rect);
    }
    public static void DrawRectangle(IntRect rect, Color color, RenderWindow window)
    {
        // The IntRect's Left and Top become the top-left position, and its Width and Height become
        // the size.
        RectangleShape shape = new RectangleShape(new Vector2f(rect.Width, rect.Height));
        // Устанавливаем положение прямоугольника
        shape.Position = new Vector2f(rect.Left, rect.Top);

        // Устанавливаем цвет заливки прямоугольника
        shape.FillColor = color;

        // Отрисовываем прямоугольник на экране
        window.Draw(shape);
    }
}
