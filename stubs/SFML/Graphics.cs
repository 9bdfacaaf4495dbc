// Stand-in for SFML.Net's SFML.Graphics, handing on to CSFML 2.5 (libcsfml-graphics.so.2.5).
using System;
using System.Runtime.InteropServices;
using System.Text;
using SFML.System;
using SFML.Window;

namespace SFML.Graphics
{
    internal static class Native
    {
        public const string Library = "libcsfml-graphics.so.2.5";

        [DllImport(Library)] public static extern bool sfFloatRect_intersects(ref FloatRect a, ref FloatRect b, IntPtr intersection);
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct Color
    {
        public byte R;
        public byte G;
        public byte B;
        public byte A;

        public Color(byte r, byte g, byte b, byte a = 255)
        {
            R = r;
            G = g;
            B = b;
            A = a;
        }

        public static readonly Color Black = new Color(0, 0, 0);
        public static readonly Color Red = new Color(255, 0, 0);
        public static readonly Color Green = new Color(0, 255, 0);
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct IntRect
    {
        public int Left;
        public int Top;
        public int Width;
        public int Height;

        public IntRect(int left, int top, int width, int height)
        {
            Left = left;
            Top = top;
            Width = width;
            Height = height;
        }

        public IntRect(Vector2i position, Vector2i size) : this(position.X, position.Y, size.X, size.Y)
        {
        }
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct FloatRect
    {
        public float Left;
        public float Top;
        public float Width;
        public float Height;

        public FloatRect(float left, float top, float width, float height)
        {
            Left = left;
            Top = top;
            Width = width;
            Height = height;
        }

        public FloatRect(Vector2f position, Vector2f size) : this(position.X, position.Y, size.X, size.Y)
        {
        }

        /// <summary>True where the two rectangles share an area; touching edges do not count.</summary>
        public bool Intersects(FloatRect rect) => Native.sfFloatRect_intersects(ref this, ref rect, IntPtr.Zero);
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct Vertex
    {
        public Vector2f Position;
        public Color Color;
        public Vector2f TexCoords;

        public Vertex(Vector2f position, Color color)
        {
            Position = position;
            Color = color;
            TexCoords = new Vector2f();
        }
    }

    public enum PrimitiveType
    {
        Points,
        Lines,
        LineStrip,
        Triangles,
        TriangleStrip,
        TriangleFan,
        Quads
    }

    /// <summary>
    /// Draw takes only a RenderWindow here and draws with default render states, while SFML.Net's
    /// Drawable.Draw takes a RenderTarget and RenderStates.
    /// </summary>
    public interface Drawable
    {
        void Draw(RenderWindow target);
    }

    /// <summary>
    /// Position, scale and origin of a drawable; each drawable hands them on to its CSFML object
    /// before drawing or measuring it.
    /// </summary>
    public class Transformable
    {
        /// <summary>
        /// Rotation is absent from this stub, unlike SFML.Net's Transformable, so every drawable
        /// here is drawn unrotated.
        /// </summary>
        public Vector2f Position { get; set; }
        public Vector2f Scale { get; set; } = new Vector2f(1, 1);
        public Vector2f Origin { get; set; }
    }

    public class Texture
    {
        internal readonly IntPtr Handle;

        public Texture(string filename)
        {
            Handle = sfTexture_createFromFile(filename, IntPtr.Zero);
            // Texture, Image and Font throw ArgumentException on a failed load in this stub, where
            // SFML.Net throws LoadingFailedException.
            if (Handle == IntPtr.Zero) throw new ArgumentException("Failed to load texture " + filename);
        }

        public Vector2u Size => sfTexture_getSize(Handle);

        public bool Smooth
        {
            set => sfTexture_setSmooth(Handle, value);
        }

        [DllImport(Native.Library)] private static extern IntPtr sfTexture_createFromFile([MarshalAs(UnmanagedType.LPUTF8Str)] string filename, IntPtr area);
        [DllImport(Native.Library)] private static extern Vector2u sfTexture_getSize(IntPtr texture);
        [DllImport(Native.Library)] private static extern void sfTexture_setSmooth(IntPtr texture, bool smooth);
    }

    public class Image
    {
        private readonly IntPtr handle;

        public Image(string filename)
        {
            handle = sfImage_createFromFile(filename);
            if (handle == IntPtr.Zero) throw new ArgumentException("Failed to load image " + filename);
        }

        public Vector2u Size => sfImage_getSize(handle);

        /// <summary>A copy of the pixels, four bytes (RGBA) each, row by row.</summary>
        public byte[] Pixels
        {
            get
            {
                byte[] pixels = new byte[Size.X * Size.Y * 4];
                Marshal.Copy(sfImage_getPixelsPtr(handle), pixels, 0, pixels.Length);
                return pixels;
            }
        }

        [DllImport(Native.Library)] private static extern IntPtr sfImage_createFromFile([MarshalAs(UnmanagedType.LPUTF8Str)] string filename);
        [DllImport(Native.Library)] private static extern Vector2u sfImage_getSize(IntPtr image);
        [DllImport(Native.Library)] private static extern IntPtr sfImage_getPixelsPtr(IntPtr image);
    }

    public class Font
    {
        internal readonly IntPtr Handle;

        public Font(string filename)
        {
            Handle = sfFont_createFromFile(filename);
            if (Handle == IntPtr.Zero) throw new ArgumentException("Failed to load font " + filename);
        }

        [DllImport(Native.Library)] private static extern IntPtr sfFont_createFromFile([MarshalAs(UnmanagedType.LPUTF8Str)] string filename);
    }

    public class Sprite : Transformable, Drawable
    {
        private readonly IntPtr handle = sfSprite_create();

        public Sprite()
        {
        }

        public Sprite(Texture texture)
        {
            Texture = texture;
            sfSprite_setTexture(handle, texture.Handle, true);
        }

        public Sprite(Texture texture, IntRect rectangle) : this(texture)
        {
            TextureRect = rectangle;
        }

        /// <summary>
        /// Texture is read-only here, while SFML.Net's Sprite lets it be set after construction, so
        /// a sprite from the parameterless constructor never gets a texture.
        /// </summary>
        public Texture Texture { get; }

        public IntRect TextureRect
        {
            get => sfSprite_getTextureRect(handle);
            set => sfSprite_setTextureRect(handle, value);
        }

        /// <summary>The box around the sprite in the world, after origin, scale and position.</summary>
        public FloatRect GetGlobalBounds() => sfSprite_getGlobalBounds(Transformed());

        public void Draw(RenderWindow target) => target.DrawSprite(Transformed());

        private IntPtr Transformed()
        {
            sfSprite_setPosition(handle, Position);
            sfSprite_setScale(handle, Scale);
            sfSprite_setOrigin(handle, Origin);
            return handle;
        }

        ~Sprite() => sfSprite_destroy(handle);

        [DllImport(Native.Library)] private static extern IntPtr sfSprite_create();
        [DllImport(Native.Library)] private static extern void sfSprite_destroy(IntPtr sprite);
        [DllImport(Native.Library)] private static extern void sfSprite_setTexture(IntPtr sprite, IntPtr texture, bool resetRect);
        [DllImport(Native.Library)] private static extern void sfSprite_setTextureRect(IntPtr sprite, IntRect rectangle);
        [DllImport(Native.Library)] private static extern IntRect sfSprite_getTextureRect(IntPtr sprite);
        [DllImport(Native.Library)] private static extern FloatRect sfSprite_getGlobalBounds(IntPtr sprite);
        [DllImport(Native.Library)] private static extern void sfSprite_setPosition(IntPtr sprite, Vector2f position);
        [DllImport(Native.Library)] private static extern void sfSprite_setScale(IntPtr sprite, Vector2f scale);
        [DllImport(Native.Library)] private static extern void sfSprite_setOrigin(IntPtr sprite, Vector2f origin);
    }

    public class Text : Transformable, Drawable
    {
        private readonly IntPtr handle = sfText_create();

        public Text(string text, Font font)
        {
            sfText_setUnicodeString(handle, Encoding.UTF32.GetBytes(text + "\0"));
            sfText_setFont(handle, font.Handle);
        }

        public uint CharacterSize
        {
            get => sfText_getCharacterSize(handle);
            set => sfText_setCharacterSize(handle, value);
        }

        public Color OutlineColor
        {
            set => sfText_setOutlineColor(handle, value);
        }

        public float OutlineThickness
        {
            set => sfText_setOutlineThickness(handle, value);
        }

        public void Draw(RenderWindow target)
        {
            sfText_setPosition(handle, Position);
            sfText_setScale(handle, Scale);
            sfText_setOrigin(handle, Origin);
            target.DrawText(handle);
        }

        [DllImport(Native.Library)] private static extern IntPtr sfText_create();
        [DllImport(Native.Library)] private static extern void sfText_setUnicodeString(IntPtr text, byte[] utf32);
        [DllImport(Native.Library)] private static extern void sfText_setFont(IntPtr text, IntPtr font);
        [DllImport(Native.Library)] private static extern uint sfText_getCharacterSize(IntPtr text);
        [DllImport(Native.Library)] private static extern void sfText_setCharacterSize(IntPtr text, uint size);
        [DllImport(Native.Library)] private static extern void sfText_setOutlineColor(IntPtr text, Color color);
        [DllImport(Native.Library)] private static extern void sfText_setOutlineThickness(IntPtr text, float thickness);
        [DllImport(Native.Library)] private static extern void sfText_setPosition(IntPtr text, Vector2f position);
        [DllImport(Native.Library)] private static extern void sfText_setScale(IntPtr text, Vector2f scale);
        [DllImport(Native.Library)] private static extern void sfText_setOrigin(IntPtr text, Vector2f origin);
    }

    public class RectangleShape : Transformable, Drawable
    {
        private readonly IntPtr handle = sfRectangleShape_create();

        public RectangleShape(Vector2f size)
        {
            sfRectangleShape_setSize(handle, size);
        }

        public Color FillColor
        {
            set => sfRectangleShape_setFillColor(handle, value);
        }

        public void Draw(RenderWindow target)
        {
            sfRectangleShape_setPosition(handle, Position);
            sfRectangleShape_setScale(handle, Scale);
            sfRectangleShape_setOrigin(handle, Origin);
            target.DrawRectangleShape(handle);
        }

        ~RectangleShape() => sfRectangleShape_destroy(handle);

        [DllImport(Native.Library)] private static extern IntPtr sfRectangleShape_create();
        [DllImport(Native.Library)] private static extern void sfRectangleShape_destroy(IntPtr shape);
        [DllImport(Native.Library)] private static extern void sfRectangleShape_setSize(IntPtr shape, Vector2f size);
        [DllImport(Native.Library)] private static extern void sfRectangleShape_setFillColor(IntPtr shape, Color color);
        [DllImport(Native.Library)] private static extern void sfRectangleShape_setPosition(IntPtr shape, Vector2f position);
        [DllImport(Native.Library)] private static extern void sfRectangleShape_setScale(IntPtr shape, Vector2f scale);
        [DllImport(Native.Library)] private static extern void sfRectangleShape_setOrigin(IntPtr shape, Vector2f origin);
    }

    /// <summary>The part of the world that a window shows: its centre and size, and where it is drawn.</summary>
    public class View
    {
        internal readonly IntPtr Handle;

        public View() : this(sfView_create())
        {
        }

        public View(Vector2f center, Vector2f size) : this(sfView_createFromRect(new FloatRect(center - size / 2, size)))
        {
        }

        internal View(IntPtr handle)
        {
            Handle = handle;
        }

        public Vector2f Center
        {
            get => sfView_getCenter(Handle);
            set => sfView_setCenter(Handle, value);
        }

        /// <summary>
        /// Viewport can only be set in this stub; SFML.Net's View also lets it be read.
        /// </summary>
        public FloatRect Viewport
        {
            set => sfView_setViewport(Handle, value);
        }

        ~View() => sfView_destroy(Handle);

        [DllImport(Native.Library)] internal static extern IntPtr sfView_create();
        [DllImport(Native.Library)] private static extern IntPtr sfView_createFromRect(FloatRect rectangle);
        [DllImport(Native.Library)] internal static extern IntPtr sfView_copy(IntPtr view);
        [DllImport(Native.Library)] private static extern void sfView_destroy(IntPtr view);
        [DllImport(Native.Library)] private static extern Vector2f sfView_getCenter(IntPtr view);
        [DllImport(Native.Library)] private static extern void sfView_setCenter(IntPtr view, Vector2f center);
        [DllImport(Native.Library)] private static extern void sfView_setViewport(IntPtr view, FloatRect viewport);
    }

    public class RenderWindow : Window.Window
    {
        private const uint DefaultStyle = 7;
        private readonly IntPtr handle;
        private View view;

        public RenderWindow(VideoMode mode, string title)
        {
            handle = sfRenderWindow_create(mode, title, DefaultStyle, IntPtr.Zero);
            view = new View(View.sfView_copy(sfRenderWindow_getView(handle)));
        }

        public bool IsOpen => sfRenderWindow_isOpen(handle);

        public Vector2u Size => sfRenderWindow_getSize(handle);

        public void SetIcon(uint width, uint height, byte[] pixels) => sfRenderWindow_setIcon(handle, width, height, pixels);

        public void SetMouseCursorVisible(bool show) => sfRenderWindow_setMouseCursorVisible(handle, show);

        public void Close() => sfRenderWindow_close(handle);

        public void Clear(Color color) => sfRenderWindow_clear(handle, color);

        public void Display() => sfRenderWindow_display(handle);

        /// <summary>Copies the view into the window; later changes to that View reach the window only when it is set again.</summary>
        public void SetView(View view)
        {
            if (view != this.view)
            {
                this.view = new View(View.sfView_copy(view.Handle));
            }
            sfRenderWindow_setView(handle, this.view.Handle);
        }

        /// <summary>The window's own current view.</summary>
        public View GetView() => view;

        public void Draw(Drawable drawable) => drawable.Draw(this);

        public void Draw(Vertex[] vertices, PrimitiveType type) => Draw(vertices, 0, (uint)vertices.Length, type);

        public void Draw(Vertex[] vertices, uint start, uint count, PrimitiveType type) =>
            sfRenderWindow_drawPrimitives(handle, ref vertices[start], count, type, IntPtr.Zero);

        internal void DrawSprite(IntPtr sprite) => sfRenderWindow_drawSprite(handle, sprite, IntPtr.Zero);

        internal void DrawText(IntPtr text) => sfRenderWindow_drawText(handle, text, IntPtr.Zero);

        internal void DrawRectangleShape(IntPtr shape) => sfRenderWindow_drawRectangleShape(handle, shape, IntPtr.Zero);

        internal override bool PollEvent(out Event e) => sfRenderWindow_pollEvent(handle, out e);

        [DllImport(Native.Library)] private static extern IntPtr sfRenderWindow_create(VideoMode mode, [MarshalAs(UnmanagedType.LPUTF8Str)] string title, uint style, IntPtr settings);
        [DllImport(Native.Library)] private static extern bool sfRenderWindow_isOpen(IntPtr window);
        [DllImport(Native.Library)] private static extern Vector2u sfRenderWindow_getSize(IntPtr window);
        [DllImport(Native.Library)] private static extern void sfRenderWindow_setIcon(IntPtr window, uint width, uint height, byte[] pixels);
        [DllImport(Native.Library)] private static extern void sfRenderWindow_setMouseCursorVisible(IntPtr window, bool show);
        [DllImport(Native.Library)] private static extern void sfRenderWindow_close(IntPtr window);
        [DllImport(Native.Library)] private static extern void sfRenderWindow_clear(IntPtr window, Color color);
        [DllImport(Native.Library)] private static extern void sfRenderWindow_display(IntPtr window);
        [DllImport(Native.Library)] private static extern IntPtr sfRenderWindow_getView(IntPtr window);
        [DllImport(Native.Library)] private static extern void sfRenderWindow_setView(IntPtr window, IntPtr view);
        [DllImport(Native.Library)] private static extern bool sfRenderWindow_pollEvent(IntPtr window, out Event e);
        [DllImport(Native.Library)] private static extern void sfRenderWindow_drawSprite(IntPtr window, IntPtr sprite, IntPtr states);
        [DllImport(Native.Library)] private static extern void sfRenderWindow_drawText(IntPtr window, IntPtr text, IntPtr states);
        [DllImport(Native.Library)] private static extern void sfRenderWindow_drawRectangleShape(IntPtr window, IntPtr shape, IntPtr states);
        [DllImport(Native.Library)] private static extern void sfRenderWindow_drawPrimitives(IntPtr window, ref Vertex vertices, nuint count, PrimitiveType type, IntPtr states);
    }
}
