/*
 * Builds and trims CLO scene schedules. Two factories fill a "Schedule" container, stepping
 * working hours by a float increment that is truncated to int for each scene. Two overloads remove
 * a scene that repeats the scene directly before it.
 */
using System;
using System.Collections.Generic;
using FeatureGenerics.ViewModel;

namespace FeatureClo
{
   public static class CloUtility
   {
      public static ContainerParameter<CLOScene> GetDefaultSchedule(int stepValue, int cloMaxWorkingHours, int cloMaxDimLevel)
      {
         // Float division keeps the fraction until each scene truncates it; with 100 hours the
         // step is 6.25, giving times 0, 6, 12, 18 and so on, up to 93.
         float step = cloMaxWorkingHours / 16f;
         float time = 0;

         ContainerParameter<CLOScene> schedule = new ContainerParameter<CLOScene>("Schedule");
         for (int i = 0; i < 16; i++)
         {
            CLOScene scene = new CLOScene(stepValue, cloMaxWorkingHours, cloMaxDimLevel);
            scene.WorkingHours.Value = (int)time;
            time += step;
            // The dim level grows quadratically from 1: i from 0 to 9 gives 1, i = 10 gives 2, and
            // i = 15 gives 3.
            scene.DimLevel.Value = (int)(1 + (i * i / 100f));
            schedule.Parameters.Add(scene);
         }
         return schedule;
      }

      public static ContainerParameter<CLOScene> GetLineairSchedule(int stepValue, int cloMaxWorkingHours, int cloMaxDimLevel, int numberOfScenes, int startLevel, int stopLevel, int stopWorkingHours)
      {
         // Five scenes over 100 hours, from level 2 to level 10, give a step of 25 and a height of
         // 2, so the times are 0, 25, 50, 75, 100 and the levels are 2, 4, 6, 8, 10. With a single
         // scene it gets level stopLevel at time 0.
         float step = (float)stopWorkingHours / (float)(numberOfScenes - 1);
         float height = (float)(stopLevel - startLevel) / (float)(numberOfScenes - 1);

         float time = 0;
         float level = startLevel;
         ContainerParameter<CLOScene> schedule = new ContainerParameter<CLOScene>("Schedule");
         for (int i = 0; i < numberOfScenes; i++)
         {
            CLOScene scene = new CLOScene(stepValue, cloMaxWorkingHours, cloMaxDimLevel);
            // The final scene takes stopLevel directly instead of the truncated float sum.
            scene.DimLevel.Value = (i == numberOfScenes - 1) ? stopLevel : (int)level;
            scene.WorkingHours.Value = (int)time;
            time += step;
            level += height;
            schedule.Parameters.Add(scene);
         }
         return schedule;
      }

      public static ContainerParameter<CLOScene> RemoveDuplicateScenes(ContainerParameter<CLOScene> schedule)
      {
         int numberOfScenes = schedule.Parameters.Count;
         // With fewer than two scenes, the same container is returned instead of a new one.
         if (numberOfScenes < 2) return schedule;
         ContainerParameter<CLOScene> tempSchedule = new ContainerParameter<CLOScene>("Schedule");
         tempSchedule.Parameters.Add(schedule.Parameters[0]);
         for (int i = 1; i < schedule.Parameters.Count; i++)
         {
            // Only adjacent equal scenes are collapsed, as judged by CLOScene.Equals; a repeat
            // further down the list stays.
            if (!(schedule.Parameters[i].Equals(schedule.Parameters[i - 1]))) tempSchedule.Parameters.Add(schedule.Parameters[i]);
         }
         return tempSchedule;
      }

      public static List<CloScene> RemoveDuplicateScenes(List<CloScene> scenes)
      {
         int numberOfScenes = scenes.Count;
         if (numberOfScenes < 2) return scenes;
         List<CloScene> tempSchedule = new List<CloScene>();
         tempSchedule.Add(scenes[0]);

         for (int i = 1; i < scenes.Count; i++)
         {
            int time1 = scenes[i].Time;
            int time2 = scenes[i - 1].Time;

            // A scene is dropped only when both its time and its dim level equal the previous
            // scene's; for example, (10, 3), (10, 3), (10, 5) becomes (10, 3), (10, 5).
            if(time1 == time2)
            {
               if(scenes[i].DimLevel != scenes[i-1].DimLevel)
                  tempSchedule.Add(scenes[i]);
            }
            else
               tempSchedule.Add(scenes[i]);
         }
         return tempSchedule;
      }
   }
}
