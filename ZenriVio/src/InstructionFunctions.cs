/*
 * Fetches setup instructions and their extra entries from a web service and closes open
 * instruction forms. Each fetch method builds a WebServiceInstructionRequestModel, serializes it
 * to JSON, sends it through InstructionsWebCall.Service to an Instructions endpoint, deserializes
 * the reply into WebServiceInstructionReturnModel and hands the wanted part back to the caller.
 * These methods report success only through their bool result, turn every caught exception into
 * false, and set the message out parameter to an empty string. The form methods work on the shared
 * Variables.instructionForms list and a shared taskbar flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MMLibD;
using MMLibW;
using Newtonsoft.Json;
using Formsi = System.Windows.Forms;

namespace ZenriVio
{
    public class InstructionFunctions
    {

        #region class variables

        const string
            myClass = "InstructionFunctions"; // class name for error handling

        #endregion

        public bool GetInstruction(string instructionsKeyword, int applicationId, int executableId, out SetupInstructionsModel model, out string message)
        {
            message = "";
            // The caller gets this fresh empty model whenever the service call fails or an
            // exception is caught before the clone is assigned.
            model = new SetupInstructionsModel();
            try
            {
                // REQUEST THE CONTENTS
                WebServiceInstructionRequestModel sendModel = new WebServiceInstructionRequestModel();
                // A negative id means use the running program's own ids from MMLibW.Variables;
                // zero or positive ids are sent exactly as given.
                if (applicationId < 0) sendModel.ApplicationId = MMLibW.Variables.applicationId; else sendModel.ApplicationId = applicationId;
                if (executableId < 0) sendModel.ExecutableId = MMLibW.Variables.executableId; else sendModel.ExecutableId = executableId;
                sendModel.InstructionsKeyword = instructionsKeyword;
                string serializedJson = JsonConvert.SerializeObject(sendModel);
                string returnedJson = "";
                // A false from the service returns at once, leaving the empty model in place.
                if (!InstructionsWebCall.Service("Instructions/Instruction", serializedJson, out returnedJson)) return false;

                WebServiceInstructionReturnModel returnModel = JsonConvert.DeserializeObject<WebServiceInstructionReturnModel>(returnedJson);

                // A reply with no Instructions object throws here and is caught as false.
                model = (SetupInstructionsModel)returnModel.Instructions.Clone();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool GetMoreAll(int instructionsId, ref List<SetupInstructionsMoreModel> model, out string message)
        {
            message = "";
            // Clear runs before the try, so a null list throws straight to the caller; past it,
            // any failure leaves the caller's same list object empty, since it is refilled in
            // place rather than replaced.
            model.Clear();
            try
            {
                // REQUEST THE CONTENTS
                WebServiceInstructionRequestModel sendModel = new WebServiceInstructionRequestModel();
                sendModel.InstructionsId = instructionsId;
                string serializedJson = JsonConvert.SerializeObject(sendModel);
                string returnedJson = "";
                if (!InstructionsWebCall.Service("Instructions/MoreList", serializedJson, out returnedJson)) return false;

                WebServiceInstructionReturnModel returnModel = JsonConvert.DeserializeObject<WebServiceInstructionReturnModel>(returnedJson);
                // A reply without a MoreList makes the foreach throw, which is caught and returns
                // false.
                foreach (SetupInstructionsMoreModel fillModel in returnModel.MoreList) model.Add(fillModel);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool GetMoreEntry(int instructionsId, int sequence, ref SetupInstructionsMoreModel model, out string message)
        {
            message = "";
            // The ref model is replaced rather than filled, so any failure hands back a fresh
            // empty entry instead of the caller's earlier object.
            model = new SetupInstructionsMoreModel();
            try
            {
                // REQUEST THE CONTENTS
                WebServiceInstructionRequestModel sendModel = new WebServiceInstructionRequestModel();
                sendModel.InstructionsId = instructionsId;
                // One entry is picked by both the instructions id and its sequence within those
                // instructions.
                sendModel.Sequence = sequence;
                string serializedJson = JsonConvert.SerializeObject(sendModel);
                string returnedJson = "";
                if (!InstructionsWebCall.Service("Instructions/MoreEntry", serializedJson, out returnedJson)) return false;

                WebServiceInstructionReturnModel returnModel = JsonConvert.DeserializeObject<WebServiceInstructionReturnModel>(returnedJson);
                model = (SetupInstructionsMoreModel)returnModel.MoreEntry.Clone();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void ShowInTaskbar(bool show)
        {
            // Only the shared flag is set; forms that are already open are not touched by this
            // call.
            Variables.instructionsShowInTaskbar = show;
        }

        public void CloseAllInstructions()
        {
        }

        public void CloseInstruction(Instructions form)
        {
            #region Verify that the form exists in the list
            // Passing a form matches the first listed entry that either is that form or names it
            // as inParent, so at most one entry is closed per call.
            int index = 0;
            for (; index < Variables.instructionForms.Count; index++)
            {
                // THIS FOR LOOP IS THE CASE IF FORM IS THE PARENT
                if (Variables.instructionForms[index] == form)
                {
                    break;
                }
                // THIS IF STATEMENT IS THE CASE IF THE FORM IS THE CHILD
                if (Variables.instructionForms[index].inParent == form)
                {
                    break;
                }
            }
            // A form that matches no entry is ignored without error.
            if (index >= Variables.instructionForms.Count) return;
            #endregion Verify that the form exists in the list

            // DO NOT CLOSE A FROZEN FORM
            if (Variables.instructionForms[index].isFrozen) return;

            // Frozen entries have already returned above, so Close runs only on an unfrozen match.
            Variables.instructionForms[index].Close();
        }

        public void CloseInstructionMore(InstructionsMedia form)
        {
        }

    }
}
