using System;
using System.Collections.Generic;
using System.Drawing;
using RogueLib.Common.Dungeon;
using RogueLib.Common.Fov;

namespace RogueLib.Common.Lighting
{
    /// <summary>
    /// The colour of the light on every cell of a dungeon. The lights given to the constructor are
    /// fixed and take part in every update.
    /// </summary>
    public class LightMap
    {
        private readonly List<LightSource> fixedLights;
        private readonly IFovAlgorithm fovAlgorithm;
        private LightCell[,] cells;

        public LightMap(IFovAlgorithm fovAlgorithm)
            : this(0, 0, new List<LightSource>(), fovAlgorithm)
        {
        }

        public LightMap(int width, int height, List<LightSource> lights, IFovAlgorithm fovAlgorithm)
        {
            this.fixedLights = lights;
            this.fovAlgorithm = fovAlgorithm;
            cells = CreateDarkCells(width, height);
        }

        public LightCell this[int x, int y]
        {
            get { return cells[x, y]; }
        }

        public LightCell this[Point location]
        {
            get { return cells[location.X, location.Y]; }
        }

        /// <summary>
        /// Recomputes every cell, sized to the dungeon, from the fixed lights and the given ones. A
        /// cell gets the sum of the colours of the lights that reach it, each weighted by its
        /// attenuation, capped at 255 a channel; cells that no light reaches are black.
        /// </summary>
        public void UpdateLightMap(DungeonMap dungeon, List<LightSource> lights)
        {
            var red = new float[dungeon.Width, dungeon.Height];
            var green = new float[dungeon.Width, dungeon.Height];
            var blue = new float[dungeon.Width, dungeon.Height];

            var allLights = new List<LightSource>(fixedLights);
            allLights.AddRange(lights);

            foreach (var light in allLights)
            {
                foreach (var visible in fovAlgorithm.CalculateFov(dungeon, light.Location, light.Radius, light.FovShape))
                {
                    var intensity = GetIntensity(light.Attenuation, visible.DistanceFromOrigin);
                    var location = visible.Location;
                    red[location.X, location.Y] += light.Colour.R * intensity;
                    green[location.X, location.Y] += light.Colour.G * intensity;
                    blue[location.X, location.Y] += light.Colour.B * intensity;
                }
            }

            cells = new LightCell[dungeon.Width, dungeon.Height];
            for (var y = 0; y < dungeon.Height; y++)
            {
                for (var x = 0; x < dungeon.Width; x++)
                {
                    cells[x, y] = new LightCell { Colour = Color.FromArgb(ToChannel(red[x, y]), ToChannel(green[x, y]), ToChannel(blue[x, y])) };
                }
            }
        }

        private static LightCell[,] CreateDarkCells(int width, int height)
        {
            var darkCells = new LightCell[width, height];
            for (var y = 0; y < height; y++)
            {
                for (var x = 0; x < width; x++)
                {
                    darkCells[x, y] = new LightCell { Colour = Color.Black };
                }
            }

            return darkCells;
        }

        private static float GetIntensity(AttenuationFunction attenuation, int distance)
        {
            if (attenuation == null) return 1;

            return Math.Min(1, 1 / (attenuation.Constant + attenuation.Linear * distance + attenuation.Quadratic * distance * distance));
        }

        private static int ToChannel(float value)
        {
            return (int)Math.Min(255, value);
        }
    }
}
