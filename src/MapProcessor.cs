/*
 * Handles map-view keys each frame: o or p sets the outward perspective and e the inward one, each
 * with an acknowledgement beep. Nothing else is read or changed.
 */
namespace Game {
    class MapProcessor {
        private Beeper beeper;
        private Input input;

        public MapProcessor(Input input, Beeper beeper) {
            this.input = input;
            this.beeper = beeper;
        }

        public void Process() {
            ProcessGeneral();
        }

        private void ProcessGeneral() {
            if (input.oKey || input.pKey) {
                beeper.BeepAcknowledge();
                GameUtil.SetPerspective(Constant.MAP_TYPE_OUTWARD);
            }
            if (input.eKey) {
                beeper.BeepAcknowledge();
                GameUtil.SetPerspective(Constant.MAP_TYPE_INWARD);
            }
        }
    }
}
