/*
 * Holds a serialized list of per-robot minimum and maximum animation speeds, filled from speed
 * test results and queried by robot id. SetRobotsSpeeds rebuilds the list by validating each
 * result, spawning its robot prefab just long enough to read the id, then destroying it;
 * GetRobotSpeedData searches that list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Test.RobotsSpeedTest;
using Battle.VehicleControllers;
using Battle.VehicleControllers.VehiclesComponents;
using Engine.PropertyDrawer;
using UnityEngine;

namespace Assets.Scripts.Battle.VehicleControllers.VehiclesComponents
{
    public class RobotsSpeedTable : RobotsSpeedTableBase
    {
        [SerializeField, ReadOnlyField] private List<RobotSpeedContainer> _robotSpeedList; 

        public override RobotSpeedContainer GetRobotSpeedData(int robotId)
        {
            // Linear search; throws if no entry has this id, and with duplicate ids the first
            // added entry wins.
            return _robotSpeedList.First(x => x.RobotId == robotId);
        }

        public void SetRobotsSpeeds(List<RobotSpeedTestsResult> robotSpeedTestsResults)
        {
            // The old list is discarded first, so an exception partway through leaves only the
            // entries added before it.
            _robotSpeedList = new List<RobotSpeedContainer>();
            for (var i = 0; i < robotSpeedTestsResults.Count; i++)
            {
                RobotController robot = null;
                try
                {
                    var result = robotSpeedTestsResults[i];
                    if (result == null)
                    {
                        throw new Exception("Не заполненны сведения о каком-то тесте скорости");
                    }
                    if (result.robot == null)
                    {
                        throw new Exception("Не задана префаб робота для теста скорости");
                    }
                    if(double.IsNaN(result.maxSpeedAverage) || double.IsNaN(result.minSpeedAverage))
                    {
                        throw new Exception("Некорректные значения скоростей");
                    }

                    // The id is read from this spawned copy, which the finally block destroys
                    // whether or not the add succeeds.
                    robot = Instantiate(result.robot); 
    
                    var robotId = robot.id;
                    var minSpeed = (float) result.minSpeedAverage;
                    var maxSpeed = (float) result.maxSpeedAverage;
                    _robotSpeedList.Add(new RobotSpeedContainer(robotId, minSpeed, maxSpeed));
                }
                finally
                {
                    if (robot!=null)
                    {
                        Destroy(robot.gameObject);
                    }
                }
            }
        }
    }
}
