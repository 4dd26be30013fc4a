/*
 * Builds a small dungeon, computes coloured lighting and the player's field of view with shadow
 * casting, and draws the cells around the player through SDL. The constructor sets the video mode,
 * loads the tile sheets and builds a fixed map. Go hooks the SDL events and runs the loop. Each
 * key press either moves the player or makes a new random dungeon, then
 * UpdateLightingAndVisibility recomputes the clip rectangle, light map and visibility map that
 * rendering reads. Every tick repaints the screen from that shared state: tiles, then fog, then
 * light tints.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using RogueLib.Common.Directions;
using RogueLib.Common;
using RogueLib.Common.Dungeon;
using RogueLib.Common.Dungeon.Generation;
using RogueLib.Common.Dungeon.Tiles;
using RogueLib.Common.Fov;
using RogueLib.Common.Lighting;
using RogueLib.Common.Visibility;
using RogueLib.CorridorGeneration.HuntAndKill;
using RogueLib.Fov.ShadowCasting;
using RogueLib.RoomGeneration.Prefabs;
using SdlDotNet.Core;
using SdlDotNet.Graphics;
using SdlDotNet.Input;

namespace LightingTest
{
    public class LightingTest
    {
        /// <summary>
        /// Tiles per row in the sheets, used by GetSourceRectangle to turn a tile index into a
        /// column and row.
        /// </summary>
        private const int horizontalTileCount = 9;
        private const string resourcePath = "Resources";
        private Surface characterTileset;
        /// <summary>
        /// Range of dungeon cells currently drawn. It is recomputed on every update before any
        /// render pass reads it.
        /// </summary>
        private Rectangle clipRectangle;
        private DungeonMap dungeon;
        private Surface dungeonTileset;
        /// <summary>
        /// One overlay surface shared by the fog and light passes; each pass resets its Alpha and
        /// fill colour before blitting.
        /// </summary>
        private Surface emptyTileset;
        private Surface floorTileset;
        private LightMap lightMap;
        private Point playerLocation;
        private Surface screen;
        private VisibilityMap visibilityMap;

        private readonly Rectangle displayTileBounds = new Rectangle(0, 0, 32, 32);
        private readonly Color fogOfWarColour = Color.FromArgb(255, 20, 20, 20);
        private readonly Rectangle tileBounds = new Rectangle(0, 0, 32, 32);
        /// <summary>
        /// Left and Top shift the drawn map one cell (32 px) in from the window edge. Width and
        /// Height are used by CalculateClipRectangle as the number of cells shown on each side of
        /// the player.
        /// </summary>
        private readonly Rectangle viewPortBounds = new Rectangle(1, 1, 15, 11);

        #region Constructors and Destructors

        public LightingTest()
        {
            InitializeDisplay();
            LoadResources();
            // The map is built last; its setup also computes the clip rectangle and both maps, so
            // the first tick has data to draw.
            InitializeMap();
        }

        #endregion

        [STAThread]
        public static void Main()
        {
            // Go blocks inside Events.Run until the application quits.
            var lightingTest = new LightingTest();

            lightingTest.Go();
        }

        #region Initialization

        private void InitializeMap()
        {
            CreateStaticDungeon1();
        }

        private void CreateStaticDungeon1()
        {
            // Only cells 1 through 19 on each axis are assigned below; the outer ring keeps
            // whatever a new DungeonMap holds.
            dungeon = new DungeonMap(21, 21);
            for (int y = 1; y < 20; y++)
            {
                for (int x = 1; x < 20; x++)
                {
                    dungeon[x, y] = new EmptyTile();
                }
            }

            // Four L-shaped wall pieces, one near each corner.
            dungeon[4, 4] = new WallTile();
            dungeon[5, 4] = new WallTile();
            dungeon[4, 5] = new WallTile();

            dungeon[15, 4] = new WallTile();
            dungeon[16, 4] = new WallTile();
            dungeon[16, 5] = new WallTile();

            dungeon[4, 15] = new WallTile();
            dungeon[4, 16] = new WallTile();
            dungeon[5, 16] = new WallTile();

            dungeon[16, 15] = new WallTile();
            dungeon[16, 16] = new WallTile();
            dungeon[15, 16] = new WallTile();

            // Four single walls, each two cells from the player's start at (10, 10), one along
            // each axis.
            dungeon[10, 8] = new WallTile();
            dungeon[10, 12] = new WallTile();
            dungeon[8, 10] = new WallTile();
            dungeon[12, 10] = new WallTile();

            playerLocation = new Point(10, 10);

            // Four fixed lights, one in each interior corner. The player's own light is not in
            // this list; it is supplied on every update instead.
            lightMap = new LightMap(
                dungeon.Width,
                dungeon.Height,
                new List<LightSource>
                    {
                        new LightSource { Colour = Color.Red, Location = new Point(1, 1), Radius = 7 },
                        new LightSource { Colour = Color.Yellow, Location = new Point(19, 1), Radius = 7 },
                        new LightSource { Colour = Color.Green, Location = new Point(1, 19), Radius = 7 },
                        new LightSource { Colour = Color.Blue, Location = new Point(19, 19), Radius = 7 }
                    },
                new ShadowCastingFov());

            // Visibility uses a square field-of-view shape, while the light map uses the FOV's
            // default shape.
            visibilityMap = new VisibilityMap(
                dungeon.Width,
                dungeon.Height,
                new ShadowCastingFov { FovShape = FovShapeType.Square });

            UpdateLightingAndVisibility();
        }

        private void CreateRandomDungeon()
        {
            // Random 62 by 46 map, made when Space is pressed. Min and max sizes are equal, so the
            // size is always fixed.
            dungeon = new DungeonGenerator
            {
                MaxSize = new Size(62, 46),
                MinSize = new Size(62, 46),
                CorridorGenerator = new CorridorGenerator { ChangeDirectionModifier = 30, DeadEndRemovalModifier = 50, SparsenessModifier = 70 },
                RoomGenerator = new PrefabRoomGenerator { MaxNoOfRooms = 10, MinNoOfRooms = 5, MaxRoomSize = new Size(10, 10), MinRoomSize = new Size(4, 4), ChanceToPlacePrefab = 0 },
                DoorGenerator = new DefaultDoorGenerator { MinDoorsPerRoom = 1, MaxDoorsPerRoom = 4, MaxDoorsPerWall = 1, MinDoorsPerWall = 1 }
            }.Generate();
            // The player starts on a randomly picked walkable cell.
            playerLocation = dungeon.WalkableLocations[Rng.Next(dungeon.WalkableLocations.Count)];

            // New maps are sized to the new dungeon. The light list is empty, so the player's
            // light is the only one.
            lightMap = new LightMap(
                dungeon.Width,
                dungeon.Height,
                new List<LightSource>(),
                new ShadowCastingFov());

            visibilityMap = new VisibilityMap(
                dungeon.Width,
                dungeon.Height,
                new ShadowCastingFov { FovShape = FovShapeType.Square });

            UpdateLightingAndVisibility();
        }

        private void InitializeDisplay()
        {
            screen = Video.SetVideoMode(1024, 768, true);
            Video.WindowIcon();
            Video.WindowCaption = "Lighting Test";
        }

        private void LoadResources()
        {
            dungeonTileset = new Surface(Path.Combine(resourcePath, "dg_dungeon32.png"));
            floorTileset = new Surface(Path.Combine(resourcePath, "dg_grounds32.png"));
            // White pixels in the character sheet are transparent, so only the figure covers the
            // floor beneath it.
            characterTileset = new Surface(Path.Combine(resourcePath, "dg_humans32.png"))
                                   {
                                       TransparentColor = Color.White,
                                       Transparent = true
                                   };

            // This alpha is overwritten by RenderFogOfWar and RenderLights on every tick.
            emptyTileset = new Surface(Path.Combine(resourcePath, "emptytile.png")) { AlphaBlending = true, Alpha = 50 };
        }

        public void Go()
        {
            // All drawing happens in the Tick handler; input only changes state.
            Events.KeyboardDown += Events_KeyboardDown;
            Events.Quit += Quit;
            Events.Tick += Events_Tick;
            Events.VideoResize += Events_VideoResize;

            Events.Run();
        }

        #endregion

        #region Events

        private void Events_VideoResize(object sender, VideoResizeEventArgs e)
        {
            // Only the screen surface is replaced; the clip rectangle and cell size stay the same.
            screen = Video.SetVideoMode(e.Width, e.Height, true);
        }

        private void Events_Tick(object sender, TickEventArgs e)
        {
            // The draw order matters: fog darkens remembered tiles and lights tint visible ones,
            // so both overlays must come after the tiles they cover.
            screen.Fill(Color.Black);

            RenderDungeon();
            RenderFogOfWar();
            RenderLights();

            screen.Update();
        }

        private void Events_KeyboardDown(object sender, KeyboardEventArgs e)
        {
            // Arrow keys, the numeric keypad and Home/End/PageUp/PageDown give the eight
            // directions.
            switch (e.Key)
            {
                case Key.Escape:
                    Events.QuitApplication();
                    break;

                case Key.Keypad8:
                case Key.UpArrow:
                    DoMovePlayer(Direction.North);
                    break;

                case Key.Keypad9:
                case Key.PageUp:
                    DoMovePlayer(Direction.Northeast);
                    break;

                case Key.Keypad6:
                case Key.RightArrow:
                    DoMovePlayer(Direction.East);
                    break;

                case Key.Keypad3:
                case Key.PageDown:
                    DoMovePlayer(Direction.Southeast);
                    break;

                case Key.Keypad2:
                case Key.DownArrow:
                    DoMovePlayer(Direction.South);
                    break;

                case Key.Keypad1:
                case Key.End:
                    DoMovePlayer(Direction.Southwest);
                    break;

                case Key.Keypad4:
                case Key.LeftArrow:
                    DoMovePlayer(Direction.West);
                    break;

                case Key.Keypad7:
                case Key.Home:
                    DoMovePlayer(Direction.Northwest);
                    break;

                case Key.Space:
                    CreateRandomDungeon();
                    break;
            }
        }

        private static void Quit(object sender, QuitEventArgs e)
        {
            Events.QuitApplication();
        }

        #endregion

        #region Rendering

        /// <summary>
        /// Draws only cells the player has ever seen. Walls and doors are drawn in a first pass,
        /// walkable floor in a second, and the player last.
        /// </summary>
        private void RenderDungeon()
        {
            for (int y = clipRectangle.Top; y < clipRectangle.Bottom; y++)
            {
                for (int x = clipRectangle.Left; x < clipRectangle.Right; x++)
                {
                    if (visibilityMap[x, y].WasSeen)
                    {
                        // Stays -1 for any tile that is not a wall or door, so nothing is drawn
                        // for it in this pass.
                        int tileIndex = -1;

                        if (dungeon[x, y] is WallTile)
                        {
                            tileIndex = 0;
                        }

                        if (dungeon[x, y] is ClosedDoorTile)
                        {
                            tileIndex = 9;
                        }

                        if (dungeon[x, y] is OpenDoorTile)
                        {
                            tileIndex = 10;
                        }

                        if (tileIndex >= 0)
                        {
                            screen.Blit(
                                dungeonTileset,
                                GetDestinationRectangle(x, y),
                                GetSourceRectangle(tileIndex));
                        }
                    }
                }
            }

            // This list covers the whole map, so the clip test is needed to avoid drawing outside
            // the view. Open doors are skipped so the door sprite from the first pass is not
            // overdrawn with floor.
            foreach (Point location in dungeon.WalkableLocations)
            {
                if (visibilityMap[location].WasSeen && clipRectangle.Contains(location)
                    && !(dungeon[location] is OpenDoorTile))
                {
                    screen.Blit(floorTileset, GetDestinationRectangle(location.X, location.Y), GetSourceRectangle(2));
                }
            }

            // The player is drawn on every tick, whatever the visibility map says.
            screen.Blit(
                characterTileset,
                GetDestinationRectangle(playerLocation.X, playerLocation.Y),
                GetSourceRectangle(4));
        }

        private void RenderFogOfWar()
        {
            // Every fog cell uses the same colour, so the overlay is filled once, at alpha 150.
            emptyTileset.Alpha = 150;
            emptyTileset.Fill(fogOfWarColour);

            for (int y = clipRectangle.Top; y < clipRectangle.Bottom; y++)
            {
                for (int x = clipRectangle.Left; x < clipRectangle.Right; x++)
                {
                    // Fog covers only remembered cells that are out of sight now.
                    if (visibilityMap[x, y].WasSeen && !visibilityMap[x, y].IsVisible)
                    {
                        screen.Blit(emptyTileset, GetDestinationRectangle(x, y), GetSourceRectangle(0));
                    }
                }
            }
        }

        private void RenderLights()
        {
            // The lower alpha gives a faint tint; the fill changes per cell to that cell's light
            // colour.
            emptyTileset.Alpha = 50;

            for (int y = clipRectangle.Top; y < clipRectangle.Bottom; y++)
            {
                for (int x = clipRectangle.Left; x < clipRectangle.Right; x++)
                {
                    if (visibilityMap[x, y].IsVisible)
                    {
                        emptyTileset.Fill(lightMap[x, y].Colour);
                        screen.Blit(emptyTileset, GetDestinationRectangle(x, y), GetSourceRectangle(0));
                    }
                }
            }
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Row-major lookup in the sheet. For example, index 10 gives column 10 % 9 = 1 and row 10
        /// / 9 = 1, so the source is (32, 32). Index 2 gives (64, 0).
        /// </summary>
        private Rectangle GetSourceRectangle(int tileIndex)
        {
            return new Rectangle(
                tileIndex % horizontalTileCount * tileBounds.Width, tileIndex / horizontalTileCount * tileBounds.Height,
                tileBounds.Width, tileBounds.Height);
        }

        /// <summary>
        /// Converts a map cell to screen pixels relative to the clip origin plus the viewport
        /// offset. With clip left 0, cell x = 3 lands at (3 - 0 + 1) * 32 = 128.
        /// </summary>
        private Rectangle GetDestinationRectangle(int x, int y)
        {
            return new Rectangle(
                (x - clipRectangle.Left + viewPortBounds.Left) * displayTileBounds.Width,
                (y - clipRectangle.Top + viewPortBounds.Top) * displayTileBounds.Height,
                displayTileBounds.Width,
                displayTileBounds.Height);
        }

        /// <summary>
        /// Moves off the map are ignored. Walking into a closed door opens it but leaves the player
        /// in place. Any other obstacle blocks the move. The maps are recomputed even when nothing
        /// changed.
        /// </summary>
        private void DoMovePlayer(Direction direction)
        {
            Point newLocation = direction.ApplyTransform(playerLocation);

            if (dungeon.Bounds.Contains(newLocation))
            {
                if (dungeon[newLocation].IsObstacle)
                {
                    if (dungeon[newLocation] is ClosedDoorTile)
                    {
                        dungeon[newLocation] = new OpenDoorTile();
                    }
                }
                else
                {
                    playerLocation = newLocation;
                }
            }

            UpdateLightingAndVisibility();
        }

        private void UpdateLightingAndVisibility()
        {
            clipRectangle = CalculateClipRectangle();

            // The player carries a white light of radius 4, passed in alongside the map's fixed
            // lights.
            lightMap.UpdateLightMap(dungeon, new List<LightSource> { new LightSource { Location = playerLocation, Radius = 4, Colour = Color.White } });

            // This runs after the light map update because the visibility calculation receives the
            // light map. The player's sight radius is 10.
            visibilityMap.UpdateVisibilityMap(dungeon, lightMap, playerLocation, 10);
        }

        /// <summary>
        /// Centres a window of up to twice the viewport extent on the player. Near the top or left
        /// edge the window shifts instead of shrinking. Take a player at y = 5: top = 5 - 11 = -6,
        /// so bottom becomes 16 + 6 = 22. That is then clamped to 21, giving rows 0 to 20. The top
        /// is never pulled back when the bottom is clamped, so near the bottom or right edge the
        /// window shrinks. The full window is 22 rows by 30 columns, which with the one-cell offset
        /// fits a 1024 by 768 screen.
        /// </summary>
        private Rectangle CalculateClipRectangle()
        {
            int top = playerLocation.Y - viewPortBounds.Height;
            int bottom = playerLocation.Y + viewPortBounds.Height;

            if (top < 0)
            {
                bottom += Math.Abs(top);
                top = 0;
            }

            if (bottom > dungeon.Height)
            {
                bottom = dungeon.Height;
            }

            int left = playerLocation.X - viewPortBounds.Width;
            int right = playerLocation.X + viewPortBounds.Width;

            if (left < 0)
            {
                right += Math.Abs(left);
                left = 0;
            }

            if (right > dungeon.Width)
            {
                right = dungeon.Width;
            }

            return new Rectangle(left, top, right - left, bottom - top);
        }

        #endregion
    }
}
