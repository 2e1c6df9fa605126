/*
 * Controls a panel directly through LedPlayer, opening a new player over the stored device model
 * for each call and disposing it with the using block. Each operation sets Flag to YES only when
 * the player reports success and copies the player's error text into Remark. OpenConnection powers
 * the panel on and then reads its parameters back into the stored model. LEDModel must be assigned
 * before any operation, as the plugin does, because the constructor is given null.
 */
using System;
using RendaDex.Media.Serialization;
using RendaDex.Media.Model.NetWork;
using RendaDex.Media.Server.DeamonPlugin.LED.SendService;
using RendaDex.Media.Model.DB;
using RendaDex.Media.Serialization.SerializableModel;
using RendaDex.Media.Model.NetWork.Filter;
using RendaDex.Media.Validation;
using RendaDex.Media.Model;
using RendaDex.Media.LED.Player;

namespace RendaDex.Media.Server.DeamonPlugin.LED.Sender.ShiZhanVS
{
    /// <summary>
    /// 适用于雨城板子进行控制
    /// </summary>
    public class ShiZhanVSNetworkSender : ILEDSender
    {
        private LEDModel ledModel;

        public ShiZhanVSNetworkSender(LEDModel ledModel)
        {
            this.ledModel = ledModel;            
        }
        /// <summary>
        /// 修改LED数据
        /// </summary>
        /// <param name="transitRequestModel"></param>
        public TransitResponseModel ChangeLEDInfo(TransitRequestModel transitRequestModel)
        {
            return null;
        }

        /// <summary>
        /// 同步节目
        /// </summary>
        /// <param name="transitRequestModel"></param>
        public TransitResponseModel SynchronizeProgram(TransitRequestModel transitRequestModel)
        {
            TransitResponseModel transitResponseModel = new TransitResponseModel();
            string error = null;
            using (LedPlayer ledPlayer = new LedPlayer(this.ledModel))
            {
                // Content carries the program definition and Remark the folder its files live in;
                // both go to the player unchanged.
                if (ledPlayer.SendProgram(transitRequestModel.Content, transitRequestModel.Remark, ref error)) { transitResponseModel.Flag = (int)ResponseFlag.YES; }
            }
            transitResponseModel.Remark = error;
            return transitResponseModel;
        }

        /// <summary>
        /// 关机
        /// </summary>
        /// <param name="transitRequestModel"></param>
        public TransitResponseModel Shutdown(TransitRequestModel transitRequestModel)
        {
            TransitResponseModel transitResponseModel = new TransitResponseModel();
            string error = null;
            using (LedPlayer ledPlayer = new LedPlayer(this.ledModel))
            {
                // Power value 0 switches the panel off; Startup passes 1 to switch it on.
                if (ledPlayer.SetLedPower(0, ref error)) { transitResponseModel.Flag = (int)ResponseFlag.YES; }                
            }
            transitResponseModel.Remark = error;            
            return transitResponseModel;            
        }

        /// <summary>
        /// 开机
        /// </summary>
        /// <param name="transitRequestModel"></param>
        public TransitResponseModel Startup(TransitRequestModel transitRequestModel)
        {
            TransitResponseModel transitResponseModel = new TransitResponseModel();
            string error = null;
            using (LedPlayer ledPlayer = new LedPlayer(this.ledModel))
            {
                if (ledPlayer.SetLedPower(1, ref error)) { transitResponseModel.Flag = (int)ResponseFlag.YES; }
            }
            transitResponseModel.Remark = error;
            return transitResponseModel;
        }

        /// <summary>
        /// 校时
        /// </summary>
        /// <param name="transitRequestModel"></param>
        public TransitResponseModel AdjustTime(TransitRequestModel transitRequestModel)
        {
            TransitResponseModel transitResponseModel = new TransitResponseModel();
            string error = null;
            using (LedPlayer ledPlayer = new LedPlayer(this.ledModel))
            {
                // The request's contents are not used; the player is given no time value here.
                if (ledPlayer.AdjustTime(ref error)) { transitResponseModel.Flag = (int)ResponseFlag.YES; }
            }
            transitResponseModel.Remark = error;
            return transitResponseModel;
        }

        public LEDModel LEDModel
        {
            get
            {
                return this.ledModel;
            }
            set
            {
                this.ledModel = value;
            }
        }

        /// <summary>
        /// Switches the panel on first, then reads its parameters; the power result is ignored and
        /// only the parameter read decides the outcome.
        /// </summary>
        public LEDModel OpenConnection(TransitRequestModel transitRequestModel)
        {
            string error = null;
            bool gotParams = false;
            using (LedPlayer ledPlayer = new LedPlayer(this.ledModel))
            {
                ledPlayer.SetLedPower(1, ref error);
                // Passed by ref, so the player can replace or fill the stored model; the same
                // object is then returned to the caller.
                gotParams = ledPlayer.GetLedParams(ref this.ledModel, ref error);
            }

            if (gotParams)
            {
                return this.ledModel;
            }
            return null;
        }

        public TransitResponseModel Debug(TransitRequestModel transitRequestModel)
        {
            return null;
        }

        public TransitResponseModel SetSwitchTime(TransitRequestModel transitRequestModel)
        {
            return new TransitResponseModel();
        }

        public TransitResponseModel SendTextToLED(TransitRequestModel transitRequestModel)
        {
            string msg = "";
            TransitResponseModel transitResponseModel = new TransitResponseModel();
            // Panel size comes from the width and height attributes; int.Parse throws when either
            // is missing or not a number, and that exception reaches the plugin's catch in Do.
            int width = int.Parse(LEDModel.GetAttributeValueByName(AttributeType.WIDTH.ToString().ToLower()));
            int height = int.Parse(LEDModel.GetAttributeValueByName(AttributeType.HEIGHT.ToString().ToLower()));
            using (LedPlayer ledPlayer = new LedPlayer(this.ledModel))
            {
                // Sends a fixed debug text sized to the panel; the request's contents are not used
                // and the player's message is not copied into the response.
                if (ledPlayer.SendDebugProgram("Hello Word!", width, height, ref msg)) { transitResponseModel.Flag = (int)ResponseFlag.YES; }
            }
            return transitResponseModel;
        }

    }
}
